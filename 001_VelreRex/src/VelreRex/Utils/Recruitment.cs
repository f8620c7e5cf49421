/*
 * Turns raw contact dictionaries into Contact objects and stores them as RecHelper's selected
 * contacts. CreateContactsFromList first deduplicates the caller's list in place with
 * CheckForDuplicates and then wraps each remaining entry.
 */
using Data;
using VelreRex.Helpers;
using VelreRex.Models;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;


namespace Utils
{
  
    public static class Recruitment
    {
        public static void CreateContactsFromList(List<Dictionary<string, string>> contacts)
        {
            TemplateContact template = new TemplateContact();
            template.Contacts = new List<Contact>();

            CheckForDuplicates(contacts);

            foreach (var contactInfo in contacts)
            {
                template.Contacts.Add(new Contact(contactInfo));
            }

            // ToList stores a new list, so later changes to template.Contacts do not reach
            // RecHelper.
            RecHelper.Instance.SelectedContacts = template.Contacts.ToList();
        }

        /// <summary>
        /// Changes both the caller's list and its dictionaries: company_name overwrites first_name
        /// where present, and only the first entry for each (first_name, email) pair is kept, in
        /// the original order. Every entry needs an email key and either first_name or
        /// company_name, or the indexer throws KeyNotFoundException. For example, (Ann, e1), (Ann,
        /// e1), (Ann, e2) keeps the first and third entries.
        /// </summary>
        public static void CheckForDuplicates(List<Dictionary<string, string>> contacts)
        {
            var result = new List<Dictionary<string, string>>();
            var dict = new HashSet<(string, string)>();

            for(int i = 0; i < contacts.Count; i++)
            {
                var contactInfo = contacts[i];

                if (contactInfo.ContainsKey("company_name"))
                    contactInfo["first_name"] = contactInfo["company_name"];

                if (!dict.Contains((contactInfo["first_name"], contactInfo["email"])))
                {
                    dict.Add((contactInfo["first_name"], contactInfo["email"]));
                    result.Add(contactInfo);
                }
            }

            contacts.Clear();
            contacts.AddRange(result);
        }
    }
}
