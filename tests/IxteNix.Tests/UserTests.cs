using System;
using System.Data;
using System.Linq;
using IxteNix;
using log4net;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Part B: users, accounts and logs.</summary>
    public class UserTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Builds an SUser whose login name, login password, user name, mail, mobile, password and
        /// three WeChat ids all carry the key. It saves the user with the given IP and ticket and
        /// returns the instance, whose ID the tests read after the save.
        /// </summary>
        private static SUser Register(string key, string ip = "1.2.3.4", string ticket = "tk")
        {
            var user = new SUser { lgName = "lg" + key, lgPwd = "lp" + key, UserName = "u" + key, Email = key + "@m.cn", Mobile = "139" + key, PassWord = "pw" + key, unionid = "un" + key, miniopenid = "mo" + key, openid = "op" + key };
            SUser.UserSave(user, ip, ticket);
            return user;
        }

        [Fact]
        public void RegisteredUserLogsInByMobileOrMailAndNotWithAWrongPassword()
        {
            // The IP passed at save becomes LoginIP, and the later login overwrites it with
            // 5.5.5.5.
            SUser user = Register("01", "9.9.9.9", "first");
            Assert.Equal("9.9.9.9", SUser.GetUserByUserId(user.ID.ToString()).LoginIP);
            // UserLogin matches the mobile together with the password and returns the same row.
            SUser byMobile = SUser.UserLogin("13901", "pw01", "5.5.5.5", "second");
            Assert.Equal(user.ID, byMobile.ID);
            Assert.Equal("5.5.5.5", SUser.GetUserByUserId(user.ID.ToString()).LoginIP);
            // GetUserByPassWord accepts the mail address as the identifier.
            Assert.Equal(user.ID, SUser.GetUserByPassWord("01@m.cn", "pw01").ID);
            Assert.Null(SUser.UserLogin("13901", "wrong", "5.5.5.5", "x"));
            // The cookie check accepts only the latest ticket: after the login with ticket second,
            // the ticket first from the save no longer matches.
            Assert.Equal(user.ID, SUser.GetUserByCookie("01@m.cn", "second").ID);
            Assert.Null(SUser.GetUserByCookie("01@m.cn", "first"));
        }

        [Fact]
        public void SaveWithoutFeedFlagStoresTheTicketForCookieLogin()
        {
            // This user has only a mobile and a mail. The UserSave overload with false still
            // stores ticket t02, so the cookie lookup by mobile finds the user.
            var user = new SUser { Mobile = "13802", Email = "02@m.cn" };
            SUser.UserSave(user, false, "1.1.1.1", "t02");
            Assert.Equal(user.ID, SUser.GetUserByCookie("13802", "t02").ID);
        }

        [Fact]
        public void FindersReturnTheUserOrNull()
        {
            SUser user = Register("03");
            Assert.Equal(user.ID, SUser.Get("lg03", "lp03").ID);
            Assert.Null(SUser.Get("lg03", "bad"));
            Assert.Equal(user.ID, SUser.GetUserByUserId(user.ID.ToString(), "pw03").ID);
            Assert.Null(SUser.GetUserByUserId(user.ID.ToString(), "bad"));
            Assert.Equal(user.ID, SUser.GetByWeixin("un03").ID);
            // When the mini open id matches, the unmatched first argument none does not stop the
            // match.
            Assert.Equal(user.ID, SUser.GetByWeixinMiniOpenId("none", "mo03").ID);
            Assert.Equal(user.ID, SUser.GetByWeixinMiniOpenId("mo03").ID);
            // Seeds another user whose mini open id differs from the one queried next, and that
            // lookup still returns null.
            SUser.UserSave(new SUser { Mobile = "13833", miniopenid = "mo33" }, "1.1.1.1", "t33");
            Assert.Null(SUser.GetByWeixinMiniOpenId("", "mo-unknown"));
            // An empty union id yields null.
            Assert.Null(SUser.GetByWeixin(""));
            Assert.Equal(user.ID, SUser.GetUserByMobile("13903").ID);
            // Only the mail is given here; passing all three values empty returns null.
            Assert.Equal(user.ID, SUser.GetUserBySomeCondition("", "03@m.cn", "").ID);
            Assert.Null(SUser.GetUserBySomeCondition("", "", ""));
            Assert.Equal(user.ID, SUser.GetByUserMail("u03", "03@m.cn").ID);
            Assert.Null(SUser.GetByUserMail("u03", "x@m.cn"));
            Assert.Equal(user.ID, SUser.GetByIdMail(user.ID, "03@m.cn").ID);
            // GetByMail finds the user from the mobile number 13903, not only from a mail address.
            Assert.Equal(user.ID, SUser.GetByMail("13903").ID);
            Assert.Equal(user.ID, SUser.GetUser("03@m.cn").ID);
            Assert.Null(SUser.GetUser("nobody"));
        }

        [Fact]
        public void ExistenceChecksOnSUserAndOnLcUser()
        {
            Register("04");
            // CheckExitsUser tests UserName, while CheckExits takes a column name and a value.
            Assert.True(SUser.CheckExitsUser("u04"));
            Assert.False(SUser.CheckExitsUser("u99"));
            Assert.True(SUser.CheckExits("Mobile", "13904"));
            Assert.True(SUser.CheckExitsByWhere("UserName=? and Email=?", "u04,04@m.cn"));
            Assert.False(SUser.CheckExitsByWhere("UserName=? and Email=?", "u04,x@m.cn"));
            // The nick name and CheckUser checks read lc_user rather than S_User, so the row is
            // inserted there by SQL.
            ComBase<SUser>.ExecuteNonQuery("insert into lc_user(UserName,NickName,Mobile,Email,PassWord) values('lcname','lcnick','13700','lc@m.cn','p')");
            Assert.True(SUser.CheckExitsNickName("lcnick"));
            // A null nick name gives false.
            Assert.False(SUser.CheckExitsNickName(null));
            Assert.True(SUser.CheckUser("lc@m.cn"));
            Assert.False(SUser.CheckUser("nobody"));
        }

        [Fact]
        public void MoneyOpenIdPasswordResetAndDelete()
        {
            SUser user = Register("05");
            // The balance is set by SQL and read back as a double.
            ComBase<SUser>.ExecuteNonQuery("update S_User set usermoney=12.5 where ID=" + user.ID);
            Assert.Equal(12.5, SUser.GetUserMoney(user.ID));
            Assert.Equal("mo05", SUser.GetOpenId(user.ID));
            // An unknown ID gives an empty string, not null.
            Assert.Equal("", SUser.GetOpenId(-1));
            ComBase<SUser>.ExecuteNonQuery("insert into lc_user(UserName,PassWord) values('r1','old'); insert into lc_user(UserName,PassWord) values('r2','old')");
            var ids = ComBase<SUser>.ExecuteDataset("select ID from lc_user where UserName in ('r1','r2') order by ID").Tables[0].Rows.Cast<DataRow>().Select(r => r["ID"].ToString()).ToArray();
            // ResetPwd takes a comma-separated ID list, here with a space after the comma, and
            // sets both rows to the same stored password value.
            SUser.ResetPwd(ids[0] + ", " + ids[1]);
            Assert.Equal(2, ComBase<SUser>.ExecuteScalar("select count(0) from lc_user where PassWord='4kTUiQQOdDM='"));
            // Del removes the row, so the lookup by ID returns null.
            SUser.Del(user.ID);
            Assert.Null(SUser.GetUserByUserId(user.ID.ToString()));
        }

        [Fact]
        public void SmsCodeVerifiesTheMobileOnlyWithTheRightCode()
        {
            SUser user = Register("06");
            // An empty string means success, and 4321 becomes the code expected for the new number
            // 13666.
            Assert.Equal("", SUser.SendSmsVerify(user.ID, "13666", "4321"));
            // A wrong code returns a non-empty message and leaves the mobile at 13906.
            Assert.NotEqual("", SUser.VerifyMobile(user.ID, "13666", "0000"));
            Assert.Equal("13906", SUser.GetUserByUserId(user.ID.ToString()).Mobile);
            // The right code replaces the mobile with the verified number.
            Assert.Equal("", SUser.VerifyMobile(user.ID, "13666", "4321"));
            Assert.Equal("13666", SUser.GetUserByUserId(user.ID.ToString()).Mobile);
        }

        /// <summary>
        /// Creates a CeErpUser whose name and cookie ticket derive from the account, so zs gives
        /// ticket tkzs and name 名zs. InfoID links the user to the info row.
        /// </summary>
        private static CeErpUser ErpUser(string account, string pwd, int infoId = 0)
        {
            var u = new CeErpUser { Account = account, PassWord = pwd, Name = "名" + account, Ticket = "tk" + account, InfoID = infoId };
            u.Create();
            return u;
        }

        [Fact]
        public void CeErpUserLogsInByHqlSqlAndCookie()
        {
            var info = new CeErpUserInfo { NickName = "张三" };
            info.Create();
            CeErpUser u = ErpUser("zs", "p1", info.ID);
            // Get loads the user by ID and password and exposes the linked CeErpUserInfo as
            // Person.
            CeErpUser got = CeErpUser.Get(u.ID, "p1");
            Assert.Equal("zs", got.Account);
            Assert.Equal("张三", got.Person.NickName);
            Assert.Null(CeErpUser.Get(u.ID, "bad"));
            Assert.Equal(u.ID, CeErpUser.GetByLogin("zs", "p1").ID);
            // A password holding quote and or text is matched as a literal and finds no user.
            Assert.Null(CeErpUser.GetByLogin("zs", "x' or '1'='1"));
            Assert.Equal(u.ID, CeErpUser.GetUserByCookie("zs", "tkzs").ID);
            Assert.Equal(u.ID, CeErpUser.GetByUserName("名zs").ID);
        }

        [Fact]
        public void CeErpUserPasswordsAccountsAndDuty()
        {
            var info = new CeErpUserInfo { OnDuty = 1 };
            info.Create();
            // The user starts with an empty password, and OpenAccount sets it to first.
            CeErpUser u = ErpUser("ls", "", info.ID);
            CeErpUser.OpenAccount(u.ID, "first");
            Assert.NotNull(CeErpUser.GetByLogin("ls", "first"));
            // Opening the account again with second keeps the password first.
            CeErpUser.OpenAccount(u.ID, "second");
            Assert.NotNull(CeErpUser.GetByLogin("ls", "first"));
            // Freezing clears isOpen and sets State to 1, yet the password lookup still returns
            // the row.
            CeErpUser.FreezeAccount(u.ID);
            CeErpUser frozen = CeErpUser.GetByLogin("ls", "first");
            Assert.False(frozen.isOpen);
            Assert.Equal(1, frozen.State);
            CeErpUser.ResetPwd(u.ID, "r1");
            Assert.NotNull(CeErpUser.GetByLogin("ls", "r1"));
            // ResetPersonPwd reaches the user through its InfoID.
            CeErpUser.ResetPersonPwd(info.ID, "r2");
            Assert.NotNull(CeErpUser.GetByLogin("ls", "r2"));
            // IsOnDuty reads OnDuty from the linked CE_ErpUserInfo row, so changing that row by
            // SQL changes the result.
            Assert.Equal(1, CeErpUser.IsOnDuty(u.ID));
            ComBase<CeErpUser>.ExecuteNonQuery("update CE_ErpUserInfo set OnDuty=0 where ID=" + info.ID);
            Assert.Equal(0, CeErpUser.IsOnDuty(u.ID));
            // RealDel reports 2 and removes both the user and its info row.
            Assert.Equal(2, CeErpUser.RealDel(u.ID));
            Assert.Null(CeErpUser.GetByLogin("ls", "r2"));
            Assert.Equal(0, ComBase<CeErpUser>.ExecuteScalar("select count(0) from CE_ErpUserInfo where ID=" + info.ID));
        }

        [Fact]
        public void CeErpUserInfoAccountJobsWorkThroughThePerson()
        {
            // The person and info rows are inserted by SQL with the same code, P100. The ID assert
            // requires both rows to carry the same ID, because the CeErpUserInfo calls below take
            // the person ID.
            ComBase<CeErpUserInfo>.ExecuteNonQuery("insert into ce_erpperson(Code) values('P100')");
            int pid = Convert.ToInt32(ComBase<CeErpUserInfo>.ExecuteScalar("select max(ID) from ce_erpperson"));
            ComBase<CeErpUserInfo>.ExecuteNonQuery("insert into CE_ErpUserInfo(NickName,code) values('王五','P100')");
            int infoId = Convert.ToInt32(ComBase<CeErpUserInfo>.ExecuteScalar("select max(ID) from CE_ErpUserInfo"));
            Assert.Equal(pid, infoId);

            // OpenAccount creates an account whose login is the code P100 and sets isopen on the
            // info row.
            CeErpUserInfo.OpenAccount(pid, "pw");
            CeErpUser login = CeErpUser.GetByLogin("P100", "pw");
            Assert.NotNull(login);
            Assert.Equal(true, ComBase<CeErpUserInfo>.ExecuteScalar("select isopen from CE_ErpUserInfo where ID=" + infoId));
            CeErpUserInfo.FreezeAccount(pid);
            Assert.Equal(1, CeErpUser.GetByLogin("P100", "pw").State);
            // Reopening a frozen account only resets State to 0. The password stays pw, and the
            // count confirms that no second ce_erpuser row appears.
            CeErpUserInfo.OpenAccount(pid, "ignored");
            Assert.Equal(0, CeErpUser.GetByLogin("P100", "pw").State);
            Assert.Equal(1, Convert.ToInt32(ComBase<CeErpUserInfo>.ExecuteScalar("select count(0) from ce_erpuser where personid=" + pid)));

            // Del compares the code. A wrong code returns 0 and leaves isDel false, while the
            // right code sets isDel and keeps the row.
            Assert.Equal(0, CeErpUserInfo.Del(pid, "WRONG") );
            Assert.False(CeErpUserInfo.FindFirst(NHibernate.Criterion.Expression.Eq("ID", infoId)).isDel);
            CeErpUserInfo.Del(pid, "P100");
            Assert.True(CeErpUserInfo.FindFirst(NHibernate.Criterion.Expression.Eq("ID", infoId)).isDel);

            // With this post row added, RealDel reports 4 and removes the account and the info
            // row.
            ComBase<CeErpUserInfo>.ExecuteNonQuery("insert into ce_erppersonpost(PersonID) values(" + pid + ")");
            Assert.Equal(4, CeErpUserInfo.RealDel(pid));
            Assert.Null(CeErpUser.GetByLogin("P100", "pw"));
            Assert.Null(CeErpUserInfo.FindFirst(NHibernate.Criterion.Expression.Eq("ID", infoId)));
        }

        [Fact]
        public void XUserJobs()
        {
            var x = new XUser { Account = "xa", PassWord = "xp", Ticket = "xt" };
            x.Create();
            // PersonID is set to 77 by SQL. The freeze, open and delete calls below return 1 and
            // act when they get 77, and return 0 for 78.
            ComBase<XUser>.ExecuteNonQuery("update X_User set PersonID=77 where ID=" + x.ID);
            Assert.Equal("xa", XUser.Get(x.ID, "xp").Account);
            Assert.Null(XUser.Get(x.ID, "no"));
            Assert.Equal(x.ID, XUser.GetByLogin("xa", "xp").ID);
            Assert.Equal(x.ID, XUser.GetUserByCookie("xa", "xt").ID);
            XUser.ResetPwd(x.ID, "n1");
            Assert.NotNull(XUser.GetByLogin("xa", "n1"));
            // ResetPersonPwd finds the user through PersonID 77.
            XUser.ResetPersonPwd(77, "n2");
            Assert.NotNull(XUser.GetByLogin("xa", "n2"));
            Assert.Equal(1, XUser.FreezeAccount(x.ID, 77));
            Assert.Equal(1, XUser.GetByLogin("xa", "n2").State);
            Assert.Equal(0, XUser.OpenAccount(x.ID, 78));
            Assert.Equal(1, XUser.OpenAccount(x.ID, 77));
            Assert.Equal(0, XUser.GetByLogin("xa", "n2").State);
            Assert.Equal(0, XUser.RealDel(x.ID, 78));
            Assert.Equal(1, XUser.RealDel(x.ID, 77));
            Assert.Null(XUser.GetByLogin("xa", "n2"));
        }

        [Fact]
        public void UserPostsAndPosts()
        {
            var post = new CeErpPost { Name = "美工", OrgID = 3 };
            post.Create();
            // Links user 8 to the new post in org 3.
            var up = new CeErpUserPost { UserID = 8, OrgID = 3, PostID = post.ID };
            up.Create();
            Assert.Equal("美工", CeErpUserPost.GetByUserID(8).Post.Name);
            Assert.Equal(up.ID, CeErpUserPost.Get(8, up.ID).ID);
            Assert.Null(CeErpUserPost.Get(9, up.ID));
            // The ID argument is parsed as a number, so a non-numeric string throws
            // FormatException.
            Assert.Throws<FormatException>(() => CeErpUserPost.Get(8, "x"));
            // Del removes the row only when the user string matches its owner 8; the values 9 and
            // abc leave the row in place.
            CeErpUserPost.Del(up.ID, "9");
            CeErpUserPost.Del(up.ID, "abc");
            Assert.NotNull(CeErpUserPost.Get(8, up.ID));
            CeErpUserPost.Del(up.ID, "8");
            Assert.Null(CeErpUserPost.Get(8, up.ID));
            // Post ID 999 has no row, so Post comes back null. Del with x leaves this link in
            // place.
            var up2 = new CeErpUserPost { UserID = 8, PostID = 999 };
            up2.Create();
            CeErpUserPost.Del("x");
            Assert.Null(CeErpUserPost.GetByUserID(8).Post);
            CeErpUserPost.Del(up2.ID);
            Assert.Null(CeErpUserPost.GetByUserID(8));

            // CeErpPost.Del returns 0 for a different org and 1 for the matching org, and org 0
            // also deleted the post of org 5.
            Assert.Equal(0, CeErpPost.Del(post.ID, 4));
            Assert.Equal(1, CeErpPost.Del(post.ID, 3));
            var other = new CeErpPost { Name = "客服", OrgID = 5 };
            other.Create();
            Assert.Equal(1, CeErpPost.Del(other.ID, 0));
        }

        [Fact]
        public void LogsAreStored()
        {
            Log_Login.Save("登录人", "8.8.8.8", true, "ok");
            Log_Login.Save("登录人", "8.8.8.8", false, "bad");
            // Ordered by is_success, the failed login comes first and the successful one, with ok,
            // comes second.
            DataTable rows = ComBase<Log_Login>.SimpleQuery(0, "is_success,err_msg", "is_success", "user_name='登录人'");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(0, rows.Rows[0]["is_success"]);
            Assert.Equal("ok", rows.Rows[1]["err_msg"]);

            XLog.SaveLog(3, "msg");
            // With an exception, the stored message is msg, then three bars, then the exception
            // message.
            XLog.SaveLog(3, "msg", new InvalidOperationException("boom"));
            DataTable logs = ComBase<XLog>.SimpleQuery(0, "ID,Msg", "ID", "UserID=3");
            Assert.Equal("msg|||boom", logs.Rows[1]["Msg"]);
            // Deleting the first row by its ID leaves exactly one row for user 3.
            XLog.Del(logs.Rows[0]["ID"]);
            Assert.Single(ComBase<XLog>.SimpleQuery("UserID=3").Rows);
        }

        [Fact]
        public void LogOperateWritesALogLine()
        {
            var memory = new MemoryAppender();
            // Sends log4net events from LogOperate's assembly to an in-memory appender so that the
            // formatted line can be checked.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(LogOperate).Assembly), memory);
            LogOperate.Save(5, "赵六", "6.6.6.6", "/page");
            // The four fields are written as uId, userName, ip and pagePath, separated by single
            // spaces.
            Assert.Contains(memory.GetEvents(), e => e.RenderedMessage == "uId:5 userName:赵六 ip:6.6.6.6 pagePath:/page");
        }

        [Theory]
        [InlineData(typeof(SUser))]
        [InlineData(typeof(XLog))]
        [InlineData(typeof(XUser))]
        public void DelRemovesOnlyItsRow(Type type)
        {
            // Each type is instantiated twice with default field values and saved through
            // ActiveRecordBase.
            var first = (Castle.ActiveRecord.ActiveRecordBase)Activator.CreateInstance(type);
            var second = (Castle.ActiveRecord.ActiveRecordBase)Activator.CreateInstance(type);
            first.Create();
            second.Create();
            var id = type.GetProperty("ID");
            // Finds the static Del(object) by reflection and calls it with the first row's ID.
            type.GetMethod("Del", new[] { typeof(object) }).Invoke(null, new[] { id.GetValue(first) });
            // GetName on ComBase closed over the type supplies the table name used in both counts.
            string table = (string)typeof(ComBase<>).MakeGenericType(type).GetMethod("GetName").Invoke(null, null);
            Assert.Equal(0, ComBase<SUser>.ExecuteScalar("select count(0) from " + table + " where ID=" + id.GetValue(first)));
            Assert.Equal(1, ComBase<SUser>.ExecuteScalar("select count(0) from " + table + " where ID=" + id.GetValue(second)));
        }
    }
}
