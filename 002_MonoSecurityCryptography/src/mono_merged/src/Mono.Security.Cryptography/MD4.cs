//
// MD4.cs: MD4 message digest algorithm
//      http://www.ietf.org/rfc/rfc1320.txt
//

using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Mono.Security.Cryptography {

	/// <summary>
	/// Abstract base that adds nothing to HashAlgorithm, so subclasses must implement its abstract
	/// hashing members.
	/// </summary>
	public abstract class MD4 : HashAlgorithm {

		/// <summary>
		/// Protected, so only subclasses can construct it; NoInlining stops the JIT inlining this
		/// empty constructor.
		/// </summary>
		[MethodImplAttribute (MethodImplOptions.NoInlining)]
		protected MD4 ()
		{
		}
	}
}
