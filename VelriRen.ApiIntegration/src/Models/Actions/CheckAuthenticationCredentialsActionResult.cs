/*
 * Holds the text of a credentials check and reports the result as valid only when that text equals
 * "Valid", ignoring case.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions {
    public class CheckAuthenticationCredentialsActionResult : IResult {
        public virtual string CredentialsCheck { get; set; }

        public virtual bool GetIsValid() {
            // A null CredentialsCheck sorts before "Valid", so the comparison is nonzero and the
            // result is false.
            return String.Compare(CredentialsCheck, "Valid", true) == 0;
        }

        public string GetResultSetContainer() {
            return "CheckAuthenticationCredentialsAction";
        }

        public string GetResultContainer() {
            return "Response";
        }
    }
}
