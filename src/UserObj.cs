/*
 * Plain data holder with auto-properties and no logic; unlike the entities around it, it carries
 * no ActiveRecord mapping.
 */
namespace IxteNix
{
    public class UserObj
    {
        public string openid { get; set; }
        public string session_key { get; set; }
        public string session_id { get; set; }
        /// <summary>
        /// Unassigned int members stay 0, isleader stays false, and string members stay null.
        /// </summary>
        public int userid { get; set; }
        public string username { get; set; }
        public string realname { get; set; }
        public string cname { get; set; }
        public int expertid { get; set; }
        public int siteid { get; set; }
        public int cid { get; set; }
        public string enname { get; set; }
        public string corpids { get; set; }
        public int corpid { get; set; }
        public int utype { get; set; }
        public string pcode { get; set; }
        public string user_key { get; set; }
        public bool isleader { get; set; }
    }
}
