/*
 * Records forum replies in an Access table and uses that table to pick the next thread to answer.
 * FilterPostedThread looks up each thread id in turn over one open connection. Posting code then
 * logs the outcome through ClubNotePosted or ClubNotePostFailed. Unlike the blog log, no lock is
 * taken here.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Data;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using X.CommLib;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent.ClubPosteLite;
using X.CommLib.DataBase;
using X.CommLib.BaseTypeUtil;

namespace X.AliFaFa.Data.AliClub
{
    public class ClubPostData
    {
        private readonly string _dbConnect;

        public ClubPostData(string dbPath)
        {
            if (!File.Exists(dbPath))
            {
                throw new FileNotFoundException("数据文件不存在", dbPath);
            }

            this._dbConnect = OleDataBaseHelper.GetAccessConectStr(dbPath, "Microsoft.Jet.OLEDB.4.0");         
        }

        private OleDbConnection GetConnection()
        {
            return new OleDbConnection(this._dbConnect);
        }

        /// <summary>
        /// Returns at most one post: the first whose id lookup comes back null or empty. For
        /// example, posts A, B and C with only A on record yield [B]. An empty input, or a list
        /// where every id is found, yields an empty array.
        /// </summary>
        public ClubPost[] FilterPostedThread(ClubPost[] clubPosts)
        {
            OleDbConnection connection = GetConnection();
            try
            {
                connection.Open();
            
                ClubPostNotesTableAdapter tbAdapter = new ClubPostNotesTableAdapter() { Connection = connection };
                foreach (ClubPost post in clubPosts)
                {
                    string id = tbAdapter.ThreadIdExists(post.Id);
                    if (string.IsNullOrEmpty(id))
                    {
                        return new ClubPost[] { post };
                    }
                }

                return new ClubPost[0];
            }
            finally
            {
                // The connection is closed only if Open succeeded, so a failure inside Open leaves
                // nothing to close.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        public void ClubNotePosted(PostNoteResphones noteResphones)
        {
            ClubPostNotesTableAdapter tbAdapter = new ClubPostNotesTableAdapter() { Connection = GetConnection() };
            tbAdapter.Insert(noteResphones.ThreadId, true,
                noteResphones.CreateTime, noteResphones.NoteId,
                noteResphones.Subject, noteResphones.Note,
                "回复成功");
        }

        public void ClubNotePostFailed(string threadId, string message)
        {
            ClubPostNotesTableAdapter tbAdapter = new ClubPostNotesTableAdapter() { Connection = GetConnection() };
            // A failed attempt is stored with the current time and empty note fields, and keeps
            // only the thread id and the message.
            tbAdapter.Insert(threadId, false,
                DateTime.Now, string.Empty,
                string.Empty, string.Empty,
                message);
        }
    }
}
