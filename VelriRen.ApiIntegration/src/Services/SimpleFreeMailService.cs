/*
 * Checks an email address against a read-only list of free-mail domain keys, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Services
{
    public class SimpleFreeMailService : IFreeMailService
    {
        protected ReadOnlyCollection<string> FreeMailList { get; set; }

        public SimpleFreeMailService(IList<string> freeMailList)
        {
            FreeMailList = new ReadOnlyCollection<string>(freeMailList);
        }

        public bool IsFreeMail(string email)
        {
            string emailDomain = GetEmailDomain(email);
            return FreeMailList.Any(x => string.Compare(x, emailDomain, true) == 0);
        }

        public static string GetEmailDomain(string email) 
        {
            return "@" + email.Split('@')[1].Split('.')[0] + ".";
        }
    }
}
