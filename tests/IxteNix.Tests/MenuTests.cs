/*
 * Exercises menu modules, their generated operation children, permission grants by organisation
 * and post, the organisation tree and sites, and the site IP allow list. Module stores a menu row
 * of any DicSysBase type, and Names flattens one DataTable column into strings, so most checks
 * compare ordered arrays of names. ModuleListTests reuses both helpers through thin wrappers.
 */
using System;
using System.Data;
using System.Linq;
using IxteNix;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Part C: menus, permissions, organisation and site.</summary>
    public class MenuTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Tag becomes "tag" plus the name, which the operation tag checks build on. Create stores
        /// the row before it is returned, so its ID is set.
        /// </summary>
        internal static T Module<T>(string name, int sort, bool operate = false, bool deleted = false, string code = "", string path = "") where T : DicSysBase, new()
        {
            var m = new T { Name = name, Sort = sort, IsDel = deleted, Code = code, Path = path };
            m.isOperate = operate;
            m.Tag = "tag" + name;
            m.Create();
            return m;
        }

        /// <summary>
        /// Rows keep table order and each cell becomes a string, so numeric columns such as Sort
        /// compare as "0", "1".
        /// </summary>
        internal static string[] Names(DataTable t, string column = "Name") => t.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();

        [Fact]
        public void BuilderOperateAddsFourOperationChildren()
        {
            // With path "|2|" and, say, ID 15, each generated child should get Path "|2|15|", Sort
            // 0 to 3, isOperate true, and the parent's tag plus _view, _add, _edit or _del.
            var m = Module<CeErpModular>("订单", 1, path: "|2|");
            CeErpModular.BuilderOperate(m.ID.ToString());
            DataTable ops = DicSysBase.GetTable("CE_ErpModular", "ParentID=" + m.ID);
            Assert.Equal(new[] { "查看", "添加", "修改", "删除" }, Names(ops));
            Assert.Equal(new[] { "tag订单_view", "tag订单_add", "tag订单_edit", "tag订单_del" }, Names(ops, "Tag"));
            Assert.Equal(new[] { "0", "1", "2", "3" }, Names(ops, "Sort"));
            Assert.All(ops.Rows.Cast<DataRow>(), r => { Assert.Equal("|2|" + m.ID + "|", r["Path"]); Assert.Equal(true, r["isOperate"]); });
            // The count stays at four, so a call whose id has extra text after the number adds no
            // further children under this parent.
            CeErpModular.BuilderOperate(m.ID + " or 1=1");
            Assert.Equal(4, DicSysBase.GetTable("CE_ErpModular", "ParentID=" + m.ID).Rows.Count);
        }

        [Fact]
        public void AddPermissionCopiesTheParentsGrantsOnce()
        {
            var parent = Module<CeErpModular>("父", 1);
            var child = new CeErpModular { Name = "子", ParentID = parent.ID };
            child.Create();
            // An organisation-level save is read back with PostID 0, next to the post-level grant
            // for post 3.
            CeErpPermission.SaveOrgPermission("11", parent.ID.ToString());
            CeErpPermission.SavePostPermission("3", "11", parent.ID.ToString());
            CeErpModular.AddPermission(child.ID.ToString());
            // Calling AddPermission twice still leaves two rows, one per parent grant, so copies
            // are not duplicated.
            CeErpModular.AddPermission(child.ID.ToString());
            DataTable grants = ComBase<CeErpPermission>.ExecuteDataset("select OrgID,PostID from CE_ErpPermission where ModularID=" + child.ID + " order by PostID").Tables[0];
            Assert.Equal(new[] { "11/0", "11/3" }, grants.Rows.Cast<DataRow>().Select(r => r["OrgID"] + "/" + r["PostID"]));
            // A parent id that matches no module yields no grants and no error.
            var orphan = new CeErpModular { Name = "孤", ParentID = -5 };
            orphan.Create();
            CeErpModular.AddPermission(orphan.ID.ToString());
            Assert.Equal(0, ComBase<CeErpPermission>.ExecuteScalar("select count(0) from CE_ErpPermission where ModularID=" + orphan.ID));
        }

        [Fact]
        public void PermissionsAreSavedAndReadByOrganisationAndPost()
        {
            var a = Module<CeErpModular>("P1", 2, code: "c1");
            var b = Module<CeErpModular>("P2", 1, code: "c2");
            var gone = Module<CeErpModular>("P3", 3, deleted: true);
            CeErpPermission.SaveOrgPermission("21", a.ID + "," + b.ID);
            // Post 31 is given a and the deleted module, but only a is returned; gone is both
            // deleted and absent from organisation 21's grants.
            CeErpPermission.SavePostPermission("31", "21", a.ID + "," + gone.ID);
            CeErpPermission.SavePostPermission("32", "21", b.ID.ToString());
            Assert.Equal(new[] { a.ID.ToString() }, Names(CeErpPermission.GetPermission("31", "21"), "ID"));
            // The int overload returns this post's visible modules with exactly the listed
            // columns, code included, in that order.
            DataTable mine = CeErpPermission.GetErpPermission(31);
            Assert.Equal(new[] { "P1" }, Names(mine));
            Assert.Equal("c1", mine.Rows[0]["code"]);
            Assert.Equal(new[] { "ID", "Name", "code", "Tag", "Url", "Icon", "ParentID", "IsOperate" }, mine.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The string overload parses its argument, so non-numeric text throws FormatException.
            Assert.Throws<FormatException>(() => CeErpPermission.GetErpPermission("x"));
            DataTable all = CeErpPermission.GetErpAllPermission();
            Assert.Contains("P2", Names(all));
            Assert.DoesNotContain("P3", Names(all));
            // The all-modules list drops deleted rows and has no code column.
            Assert.Equal(new[] { "ID", "Name", "Tag", "Url", "Icon", "ParentID", "IsOperate" }, all.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            // Saving for an organisation replaces its earlier set, so only b remains at post 0,
            // while post 32's own grant is still there.
            CeErpPermission.SaveOrgPermission("21", b.ID.ToString());
            Assert.Equal(new[] { b.ID.ToString() }, Names(CeErpPermission.GetPermission("0", "21"), "ID"));
            Assert.Single(Names(CeErpPermission.GetPermission("32", "21"), "ID"));
            // An empty id list clears the post's grants.
            CeErpPermission.SavePostPermission("31", "21", "");
            Assert.Empty(Names(CeErpPermission.GetPermission("31", "21"), "ID"));
            // An empty item in the list fails to parse. The single earlier grant still survives,
            // so the saved set is kept when parsing fails.
            Assert.Throws<FormatException>(() => CeErpPermission.SaveOrgPermission("21", "3,,5"));
            Assert.Single(Names(CeErpPermission.GetPermission("0", "21"), "ID"));
            CeErpPermission.SaveOrgPermission("21", "");
            Assert.Empty(Names(CeErpPermission.GetPermission("0", "21"), "ID"));
        }

        [Fact]
        public void XPermissionSavesReadsAndDeletes()
        {
            var a = Module<XModular>("XP1", 2);
            var b = Module<XModular>("XP2", 1);
            XPermission.SavePermission("5", "1", a.ID + "," + b.ID);
            // Results follow Sort, so XP2 (Sort 1) comes before XP1 (Sort 2). Saving again
            // replaces the user's set.
            Assert.Equal(new[] { "XP2", "XP1" }, Names(XPermission.GetPermission("5")));
            XPermission.SavePermission("5", "1", a.ID.ToString());
            Assert.Equal(new[] { "XP1" }, Names(XPermission.GetPermission("5")));
            XPermission one = XPermission.FindFirst(NHibernate.Criterion.Expression.Eq("UserID", 5));
            // Deleting the one remaining row by ID leaves user 5 with no permissions.
            XPermission.Del(one.ID);
            Assert.Empty(Names(XPermission.GetPermission("5")));
        }

        [Fact]
        public void OrganisationNodesSitesAndOptions()
        {
            var site = new CeErpOrganization { Name = "站点", Sort = 2 };
            site.Create();
            var other = new CeErpOrganization { Name = "总部", Sort = 1 };
            other.Create();
            var dept = new CeErpOrganization { Name = "部门", ParentID = site.ID, Path = "|" + site.ID + "|" };
            dept.Create();
            var team = new CeErpOrganization { Name = "组", ParentID = dept.ID, Path = "|" + site.ID + "|" + dept.ID + "|" };
            team.Create();
            // Get with no argument returns all four organisations. With an id it returns that node
            // and those below it by Path.
            Assert.Equal(4, CeErpOrganization.Get().Rows.Count);
            Assert.Equal(new[] { "站点", "部门", "组" }, Names(CeErpOrganization.Get(site.ID)));
            Assert.Equal(new[] { "部门", "组" }, Names(CeErpOrganization.Get(dept.ID)));
            DataTable sites = CeErpOrganization.GetSite();
            // Sites are the top-level organisations, ordered by Sort so other (Sort 1) precedes
            // site (Sort 2), with lower-case id and name columns.
            Assert.Equal(new[] { "总部", "站点" }, Names(sites, "name"));
            Assert.Equal(new[] { "id", "name" }, sites.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            new CeErpOpt { Name = "参数", PCode = "p" }.Create();
            Assert.Equal("p", CeErpOpt.GetTable().Rows[0]["PCode"]);
        }

        [Fact]
        public void SiteInfoKeepsItsTitleAndPassesListedAddresses()
        {
            var stored = new SiteInfo { id = "1", site_title = "ERP", web_domain = "erp.cn", ip_white_list = "", remark = "" };
            stored.Save();
            // This call sets the open flag, the pattern list and the remark on site 1 while its
            // title and domain stay as stored.
            new SiteInfo().Update(true, "61.10.*.*,22.33.*.*,", "办公室");
            SiteInfo info = new SiteInfo().GetSiteInfoById("1");
            Assert.Equal("ERP", info.site_title);
            Assert.Equal("erp.cn", info.web_domain);
            Assert.Equal("办公室", info.remark);
            Assert.Equal(1, info.open_ip_white_list);
            Assert.True(SiteInfo.isPassIp("61.10.4.5"));
            Assert.False(SiteInfo.isPassIp("61.11.4.5"));
            Assert.False(SiteInfo.isPassIp("1.10.4.5"));
            Assert.False(SiteInfo.isPassIp("61.192.168.5"));
            Assert.False(SiteInfo.isPassIp("2001:db8::1"));
            // Lookup takes a pattern entry as written and returns the site whose list holds it, or
            // null.
            Assert.Equal("1", SiteInfo.GetSiteInfoByIp("22.33.*.*").id);
            Assert.Null(SiteInfo.GetSiteInfoByIp("9.9.*.*"));

            new SiteInfo { id = "2", open_ip_white_list = 0, ip_white_list = "1.1.*.*" }.Save();
            // Only site 1, whose flag is 1, is listed. Site 2's addresses do not pass while its
            // flag is 0.
            Assert.Equal(new[] { "1" }, new SiteInfo().GetSiteInfos().Select(s => s.id));
            Assert.False(SiteInfo.isPassIp("1.1.2.3"));
            info.site_title = "ERP2";
            info.Update();
            Assert.Equal("ERP2", new SiteInfo().GetSiteInfoById("1").site_title);
            // Deleting site 2 leaves site 1 in place.
            SiteInfo.DelById("2");
            Assert.Null(new SiteInfo().GetSiteInfoById("2"));
            Assert.NotNull(new SiteInfo().GetSiteInfoById("1"));
        }
    }

    /// <summary>Part C: the module lists, each on a fresh database.</summary>
    public class ModuleListTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Both helpers forward to MenuTests, so rows and name lists are built the same way.
        /// </summary>
        private static T Module<T>(string name, int sort, bool operate = false, bool deleted = false, string code = "", string path = "") where T : DicSysBase, new()
            => MenuTests.Module<T>(name, sort, operate, deleted, code, path);

        private static string[] Names(DataTable t, string column = "Name") => MenuTests.Names(t, column);

        [Fact]
        public void CeErpModularListsLeaveOutDeletedAndOperationModules()
        {
            var b = Module<CeErpModular>("M2", 2, code: "R1", path: "|9|");
            var a = Module<CeErpModular>("M1", 1, code: "R2", path: "|1|");
            var op = Module<CeErpModular>("M3", 3, operate: true, code: "R3");
            Module<CeErpModular>("M4", 0, deleted: true, code: "R1");
            // Lists follow Sort and skip the deleted M4. The NoOperate list also drops M3, which
            // is an operation module.
            Assert.Equal(new[] { "M1", "M2", "M3" }, Names(CeErpModular.GetModular()));
            Assert.Equal(new[] { "M1", "M2" }, Names(CeErpModular.GetModularNoOperate()));
            ComBase<CeErpModular>.ExecuteNonQuery("insert into LC_SysRoleToResource(RoleID,ResCode) values(4,'R1'); insert into LC_SysRoleToResource(RoleID,ResCode) values(4,'R3')");
            // Role 4 maps to codes R1 and R3. M4 shares R1 but is deleted, so only M2 and M3 come
            // back, sorted here since the order is not asserted.
            Assert.Equal(new[] { "M2", "M3" }, Names(CeErpModular.GetResourceByRoleID(4)).OrderBy(x => x));
            CeErpPermission.SaveOrgPermission("6", a.ID + "," + op.ID);
            CeErpPermission.SavePostPermission("2", "6", b.ID.ToString());
            // Only organisation-level grants count: M1 and the operation module M3 are listed, not
            // M2, which was granted to post 2 only. A non-numeric org id returns an empty table
            // rather than throwing.
            Assert.Equal(new[] { "M1", "M3" }, Names(CeErpModular.GetOrgModular("6")));
            Assert.Empty(Names(CeErpModular.GetOrgModular("x")));
        }

        [Fact]
        public void XModularListsAndBuildsOperations()
        {
            var a = Module<XModular>("X1", 1, code: "XR", path: "|5|");
            Module<XModular>("X2", 2, operate: true);
            Module<XModular>("X3", 0, deleted: true, code: "XR");
            // XModular lists follow the same rules; the deleted X3 is also left out of the role
            // lookup on code XR.
            Assert.Equal(new[] { "X1", "X2" }, Names(XModular.GetModular()));
            Assert.Equal(new[] { "X1" }, Names(XModular.GetModularNoOperate()));
            ComBase<XModular>.ExecuteNonQuery("insert into LC_SysRoleToResource(RoleID,ResCode) values(7,'XR')");
            Assert.Equal(new[] { "X1" }, Names(XModular.GetResourceByRoleID(7)));
            CeErpPermission.SaveOrgPermission("8", a.ID.ToString());
            // The org list is read from grants saved through CeErpPermission.
            Assert.Equal(new[] { "X1" }, Names(XModular.GetOrgModular("8")));
            XModular.BuilderOperate(a.ID.ToString());
            DataTable ops = DicSysBase.GetTable("X_Modular", "ParentID=" + a.ID);
            // Built children take X1's tag with the four suffixes and Path "|5|" plus X1's id.
            Assert.Equal(new[] { "tagX1_view", "tagX1_add", "tagX1_edit", "tagX1_del" }, Names(ops, "Tag"));
            Assert.All(ops.Rows.Cast<DataRow>(), r => Assert.Equal("|5|" + a.ID + "|", r["Path"]));
        }
    }
}
