/*
 * Tests the DicSysBase tree operations on CeErpModular rows. Each node stores its ParentID and a
 * Path of ancestor ids such as "|1|5|". Node stores a fully filled module. Names carry a per-test
 * prefix, so Name filters see only that test's rows.
 */
using System;
using System.Data;
using System.Linq;
using IxteNix;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>The DicSysBase tree jobs, on CeErpModular.</summary>
    public class TreeTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Every field is filled from the name, so GetEntity can be checked field by field.
        /// </summary>
        private static CeErpModular Node(string name, int parentId, string path, int sort)
        {
            var m = new CeErpModular { Name = name, ParentID = parentId, Path = path, Sort = sort, Url = "/" + name, Tag = "t_" + name, isOperate = true };
            m.Create();
            return m;
        }

        [Fact]
        public void ReadsNodesEntitiesParentsAndFieldsByName()
        {
            var root = Node("读根", 0, "", 0);
            var a = Node("读A", root.ID, "|" + root.ID + "|", 2);
            var b = Node("读B", root.ID, "|" + root.ID + "|", 1);
            var tree = new CeErpModular();
            DataTable rows = tree.GetDataTable("Name like '读%'");
            // Rows are ordered by Sort: root (0), then B (1), then A (2).
            Assert.Equal(new[] { "读根", "读B", "读A" }, new[] { rows.Rows[0]["Name"], rows.Rows[1]["Name"], rows.Rows[2]["Name"] });
            // With 1 as the first argument, only one row comes back.
            Assert.Single(tree.GetDataTable(1, "Name like '读%'").Rows);
            Assert.Equal(2, DicSysBase.GetTable("CE_ErpModular", "ParentID=" + root.ID).Rows.Count);

            var entity = (CeErpModular)new CeErpModular().GetEntity(a.ID);
            Assert.Equal("/读A", entity.Url);
            Assert.Equal("t_读A", entity.Tag);
            Assert.True(entity.isOperate);
            Assert.Equal(2, entity.Sort);

            // GetParentName and GetParentPath return the name and Path of the row with that id:
            // root's own name and a's own Path.
            Assert.Equal("读根", tree.GetParentName(root.ID));
            Assert.Equal("|" + root.ID + "|", tree.GetParentPath(a.ID));
            Assert.Equal("t_读B", tree.GetParentFields("Tag,Url", b.ID)["Tag"]);
            // A missing id gives null.
            Assert.Null(tree.GetParentFields("Tag", -1));
            Assert.Equal("/读B", DicSysBase.GetFieldByName("Url", "CE_ErpModular", "读B"));
            Assert.Equal(b.ID, DicSysBase.GetIDByName("CE_ErpModular", "读B"));
            // GetIDByName returns 0 when no row has the name, even for a name holding an
            // apostrophe.
            Assert.Equal(0, DicSysBase.GetIDByName("CE_ErpModular", "nobody's"));
        }

        /// <summary>Stores filler root rows until the next node gets the id given.</summary>
        private static void FillUpTo(int id)
        {
            // Inserts one filler row, reads its identity and adds id - next more rows. With
            // identity 12 and id 40 it adds 27 rows, so the next insert gets 40, given identities
            // rise by one. An id below next makes Enumerable.Repeat throw.
            int next = Convert.ToInt32(ComBase<CeErpModular>.ExecuteScalar("insert into CE_ErpModular(Name) values('移填'); select SCOPE_IDENTITY()")) + 1;
            ComBase<CeErpModular>.ExecuteNonQuery(string.Concat(Enumerable.Repeat("insert into CE_ErpModular(Name) values('移填');", id - next)));
        }

        [Fact]
        public void TransModularMovesANodeWithItsChildren()
        {
            var root = Node("移根", 0, "", 0);
            var from = Node("移A", root.ID, "|" + root.ID + "|", 0);
            var to = Node("移B", root.ID, "|" + root.ID + "|", 1);
            // Ids are chosen so paths share text prefixes. With from 3, node becomes 30 and
            // sibling 300, so cousin's Path |r|3|300| starts with |r|3|30 yet must not be
            // rewritten when node moves.
            FillUpTo(from.ID * 10);
            var node = Node("移N", from.ID, "|" + root.ID + "|" + from.ID + "|", 0);
            var child = Node("移C", node.ID, "|" + root.ID + "|" + from.ID + "|" + node.ID + "|", 0);
            FillUpTo(node.ID * 10);
            var sibling = Node("移S", from.ID, "|" + root.ID + "|" + from.ID + "|", 1);
            var cousin = Node("移T", sibling.ID, "|" + root.ID + "|" + from.ID + "|" + sibling.ID + "|", 0);
            // Moves node under to with Sort 7. Its Path becomes the target's path, and its
            // descendants' paths get the new prefix.
            new CeErpModular().TransModular(node.ID, to.ID, 7, "CE_ErpModular");
            var moved = (CeErpModular)new CeErpModular().GetEntity(node.ID);
            Assert.Equal(to.ID, moved.ParentID);
            Assert.Equal(7, moved.Sort);
            Assert.Equal("|" + root.ID + "|" + to.ID + "|", moved.Path);
            Assert.Equal("|" + root.ID + "|" + to.ID + "|" + node.ID + "|", new CeErpModular().GetParentPath(child.ID));
            Assert.Equal("|" + root.ID + "|" + from.ID + "|" + sibling.ID + "|", new CeErpModular().GetParentPath(cousin.ID));
        }

        [Fact]
        public void SaveLineUpdatePathAndDelChildBuildAndPruneTheTree()
        {
            var root = Node("线根", 0, "", 0);
            var dept = Node("线部", root.ID, "|" + root.ID + "|", 0);
            new CeErpModular().SaveLine(dept.ID, "线", 8, 3, "CE_ErpModular");
            DataTable line = new CeErpModular().GetDataTable("ParentID=" + dept.ID);
            // SaveLine adds three children named with the prefix and a two-digit number from 8,
            // with Sort starting at 8.
            Assert.Equal(new object[] { "线08", "线09", "线10" }, new[] { line.Rows[0]["Name"], line.Rows[1]["Name"], line.Rows[2]["Name"] });
            Assert.Equal(8, line.Rows[0]["Sort"]);

            // UpdatePath rebuilds Path from the ParentID links, giving the line rows |root|dept|.
            DicSysBase.UpdatePath("CE_ErpModular");
            int lineId = (int)line.Rows[0]["ID"];
            Assert.Equal("|" + root.ID + "|" + dept.ID + "|", new CeErpModular().GetParentPath(lineId));

            var keep = Node("线留", 0, "", 0);
            new CeErpModular().DelChild(root.ID);
            // DelChild removes the rows below root, so the line row's name lookup gives null,
            // mapped to DBNull for the compare. Root and the unrelated root row stay.
            Assert.Equal(DBNull.Value, new CeErpModular().GetParentName(lineId) ?? DBNull.Value);
            Assert.Equal("线根", new CeErpModular().GetParentName(root.ID));
            Assert.Equal("线留", new CeErpModular().GetParentName(keep.ID));
        }
    }
}
