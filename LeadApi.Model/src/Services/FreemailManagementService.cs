/*
 * Loads the free-mail list from the given folder plus App_Data\Freemail.json, and when that file
 * is missing writes the default list there and returns it, so deleting the file restores the
 * defaults on the next call.
 */
using System.Collections.Generic;
using System.IO;
using LeadApi.Model.Entities;
using Newtonsoft.Json;

namespace LeadApi.Model.Services
{
    public class FreemailManagementService
    {
        public static readonly string FILE_PATH_END = "App_Data\\Freemail.json";

        public static Freemail GetFreemail(string pathToAppDataContainer) {
            Freemail freemail;
            string jsonModel;
            if (FreemailExists(pathToAppDataContainer)) {
                jsonModel = File.ReadAllText(pathToAppDataContainer + "\\" + FILE_PATH_END);
                // A malformed file makes DeserializeObject throw; an empty one yields null.
                freemail = JsonConvert.DeserializeObject<Freemail>(jsonModel);
            }
            else {
                freemail = new Freemail(GetDefaultFreemailList());
                jsonModel = JsonConvert.SerializeObject(freemail);
                File.WriteAllText(pathToAppDataContainer + "\\" + FILE_PATH_END,  jsonModel);
            }

            return freemail;
        }

        public static bool FreemailExists(string pathToAppDataContainer) {
            return File.Exists(pathToAppDataContainer + "\\" + FILE_PATH_END);
        }

        public static IList<string> GetDefaultFreemailList() {
            var list = new List<string>();
            list.Add("@yahoo.");
            list.Add("@gmail.");
            list.Add("@me.");
            list.Add("@hotmail.");
            list.Add("@live.");
            list.Add("@aol.");
            list.Add("@rocketmail.");
            list.Add("@msn.");
            list.Add("@outlook.");
            list.Add("@comcast.");
            return list;
        }
    }
}
