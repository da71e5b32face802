/*
 * Runs the club data stores against throwaway database files made by TestDataBase.
 * BlogVisitingData sets up its table and index in an empty file, stores account names, draws
 * accounts that have not been visited yet and records visits. ClubPostData picks the next thread
 * that has neither a reply nor a failure recorded. Rows are read back through the stores, or
 * through a table adapter on its own connection, so the assertions check what reached the file.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using X.AliFaFa.Data.AliClub;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent.ClubPosteLite;
using X.CommLib.DataBase;
using Xunit;

namespace X.AliFaFa.Data.Tests
{
    public class AliClubTests
    {
        [Fact]
        public void BlogVisitingData_CreatesItsTable_SavesDrawsAndMarksAccounts()
        {
            // fromTemplate: false gives an empty file, so the constructor has to create the
            // BlogVisitRecode table and its index itself.
            using (var db = new TestDataBase(fromTemplate: false))
            {
                var data = new BlogVisitingData(db.Path);
                var connection = new OleDbConnection(db.ConnectString);
                Assert.True(OleDataBaseHelper.UserTableIsExist(connection, "BlogVisitRecode"));
                Assert.True(OleDataBaseHelper.UserIndexIsExist(connection, "BlogVisitRecode_Index"));
                // A second instance on the same file finds both and creates nothing.
                new BlogVisitingData(db.Path);

                // The repeated alice is stored once, so the returned count is the number of new
                // rows: three names give 2.
                Assert.Equal(2, data.SaveAccounts(new[] { "alice", "bob", "alice" }));
                // bob is already stored, so only carol counts as new: 1.
                Assert.Equal(1, data.SaveAccounts(new[] { "bob", "carol" }));

                // The draw is random among the three unvisited accounts, so the rest of the test
                // is built from whichever name comes back.
                var drawn = data.GetRandomAccount();
                Assert.Contains(drawn, new[] { "alice", "bob", "carol" });
                data.VisitdBlog(drawn);
                var others = new[] { "alice", "bob", "carol" }.Where(a => a != drawn).ToArray();
                // A failed visit also takes the account out of the draw, which leaves others[1] as
                // the only candidate.
                data.VisitBlogFailed(others[0], "打不开");
                Assert.Equal(others[1], data.GetRandomAccount());
                data.VisitdBlog(others[1]);
                // With every account visited or failed, the draw yields an empty string.
                Assert.Equal(string.Empty, data.GetRandomAccount());

                // The adapter has its own connection, so these rows are read as stored and not
                // through BlogVisitingData.
                var adapter = new BlogVisitRecodeTableAdapter { Connection = new OleDbConnection(db.ConnectString) };
                var ok = adapter.GetSpecifiedUsers(drawn)[0];
                // A success sets both flags and writes a message built from the account name.
                Assert.True(ok.IsVisited && ok.VisitingSuccess);
                Assert.Equal("访问" + drawn + "博客成功", ok.Message);
                var failed = adapter.GetSpecifiedUsers(others[0])[0];
                Assert.True(failed.IsVisited);
                Assert.False(failed.VisitingSuccess);
                Assert.Equal("打不开", failed.Message);
            }
        }

        [Fact]
        public void BlogVisitingData_MissingFile_Throws()
        {
            // A random file name under the temp folder does not exist, and the constructor throws
            // instead of creating the file.
            Assert.Throws<FileNotFoundException>(() => new BlogVisitingData(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".MDB")));
        }

        [Fact]
        public void ClubPostData_FiltersThreadsOnRecord_RecordsRepliesAndFailures()
        {
            // Unlike the blog test, this one starts from a copy of the template database.
            using (var db = new TestDataBase())
            {
                var data = new ClubPostData(db.Path);
                var posts = new[] { new ClubPost { Id = "A" }, new ClubPost { Id = "B" }, new ClubPost { Id = "C" } };

                // FilterPostedThread returns just the first thread with nothing recorded; the
                // reply to A then moves the pick to B.
                Assert.Equal("A", data.FilterPostedThread(posts).Single().Id);
                data.ClubNotePosted(new PostNoteResphones { ThreadId = "A", CreateTime = DateTime.Now, NoteId = "n1", Subject = "re", Note = "hello" });
                Assert.Equal("B", data.FilterPostedThread(posts).Single().Id);
                // A recorded failure excludes a thread just as a posted reply does.
                data.ClubNotePostFailed("B", "被拒绝");
                Assert.Equal("C", data.FilterPostedThread(posts).Single().Id);
                data.ClubNotePosted(new PostNoteResphones { ThreadId = "C", CreateTime = DateTime.Now, NoteId = "n2", Subject = "re", Note = "hi" });
                // Once every thread has a reply or a failure, and also for an empty input, the
                // result is empty.
                Assert.Empty(data.FilterPostedThread(posts));
                Assert.Empty(data.FilterPostedThread(new ClubPost[0]));
            }
        }
    }
}
