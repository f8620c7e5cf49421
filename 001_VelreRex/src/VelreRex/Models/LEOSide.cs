/*
 * Repeats most of the LEOParent profile fields, adds a first and a last name, and has no joining
 * rule. Like the LEOParent fields, these are all strings behind setter-only properties. After them
 * come auto-properties that store typed values directly: a decimal AGV, integer Side, Level and
 * INVITE, a double Commission, and string LEOSideId, BusinessModel and BusinessTitle.
 */
namespace Models
{
	public class LEOSide
	{
		private string userName;

		private string team;

		private string getVelreRex;

		private string emailVerified;

		private string customerType;

		private string invite;

		private string level1;

		private string myTeam;

		private string invite10;

		private string invite100;

		private string followUp;

		private string level2;

		private string bronze;

		private string bronzeRpRequired;

		private string silver;

		private string silverRpRequired;

		private string gold;

		private string goldRpRequired;

		private string platinum;

		private string platinumRpRequired;

		private string platinumAward;

		private string rankTitle;

		private string leftRp;

		private string rightRp;

		private string smallImageUrl;

		private string mediumImageUrl;

		private string largeImageUrl;

		private string myTeamCount;

		private string frameName;

		/// <summary>
		/// First and last name have no counterpart in LEOParent, while LEOParent's joiningRule is
		/// the one field absent here.
		/// </summary>
		private string firstName;

		private string lastName;

		private string leftCount;

		private string rightCount;

		public string UserName
		{
			set
			{
			}
		}

		public string Team
		{
			set
			{
			}
		}

		public string Get_VelreRex
		{
			set
			{
			}
		}

		public string Email_Verified
		{
			set
			{
			}
		}

		public string CustomerType
		{
			set
			{
			}
		}

		public string Invite
		{
			set
			{
			}
		}

		public string Level1
		{
			set
			{
			}
		}

		public string MyTeam
		{
			set
			{
			}
		}

		public string Invite_10
		{
			set
			{
			}
		}

		public string Invite_100
		{
			set
			{
			}
		}

		public string FollowUp
		{
			set
			{
			}
		}

		public string Level2
		{
			set
			{
			}
		}

		public string Bronze
		{
			set
			{
			}
		}

		public string Bronze_RP_Required
		{
			set
			{
			}
		}

		public string Silver
		{
			set
			{
			}
		}

		public string Silver_RP_Required
		{
			set
			{
			}
		}

		public string Gold
		{
			set
			{
			}
		}

		public string Gold_RP_Required
		{
			set
			{
			}
		}

		public string Platinum
		{
			set
			{
			}
		}

		public string Platinum_RP_Required
		{
			set
			{
			}
		}

		public string PlatinumAward
		{
			set
			{
			}
		}

		public string RankTitle
		{
			set
			{
			}
		}

		public string Left_RP
		{
			set
			{
			}
		}

		public string Right_RP
		{
			set
			{
			}
		}

		public string SmallImageURL
		{
			set
			{
			}
		}

		public string MediumImageURL
		{
			set
			{
			}
		}

		public string LargeImageURL
		{
			set
			{
			}
		}

		public string MyTeamCount
		{
			set
			{
			}
		}

		public string FrameName
		{
			set
			{
			}
		}

		public string FirstName
		{
			set
			{
			}
		}

		public string LastName
		{
			set
			{
			}
		}

		public string LeftCount
		{
			set
			{
			}
		}

		public string RightCount
		{
			set
			{
			}
		}

		/// <summary>
		/// Because AGV is a decimal, it keeps decimal fractions exactly, whereas the double
		/// Commission can round them.
		/// </summary>
		public decimal AGV { get; set; }

		public int Side { get; set; }

		public int Level { get; set; }

		public string LEOSideId { get; set; }

		public string BusinessModel { get; set; }

		/// <summary>
		/// INVITE is an int kept apart from the string Invite property. C# names are
		/// case-sensitive, so the two coexist as separate members.
		/// </summary>
		public int INVITE { get; set; }

		public double Commission { get; set; }

		public string BusinessTitle { get; set; }
	}
}
