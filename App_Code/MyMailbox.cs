/*
 * Reads and writes client mail rows in a SQLite database reached through the connection string
 * given to the constructor. Queries use positional placeholders: GetCommand binds the values to
 * @p0, @p1 and so on, and GetResponse fills a DataSet from the query. GetMailDetailsForClient
 * copies the row it finds into the public fields, and InsertClientMails writes those fields back
 * out as a sent mail. Each call opens and disposes its own connection.
 */
using System;
using System.Data;
using FT.GenericBL;
using Mono.Data.Sqlite;

namespace FT.TradingBL
{
    /// <summary>
    /// The mails between a client and the admin side, in the WEBADMIN database.
    /// </summary>
    public class MyMailbox
    {
        private string strConString = string.Empty;
        public string ClientId, GroupId, ClientName, AdminName, SubCategory, SubCategoryName, Content;
        public int MsgID;
        public DateTime SentDate;

        public MyMailbox(string sConString)
        {
            strConString = sConString;
        }

        public GenericResponse GetSubjectCategory()
        {
            return GetResponse("SELECT nSubCategoryId, sSubCategoryName FROM SubCategory ORDER BY nSubCategoryId");
        }
        /// <summary>
        /// Loads one mail of ClientId: sFlag "I" one in the client's inbox, "S" one that the client sent.
        /// </summary>
        public GenericResponse GetMailDetailsForClient(int nId, string sFlag, string sParam1, string sParam2)
        {
            // ClientId must be set before this call, because it limits the lookup to that client's
            // mails.
            GenericResponse objGenericRes = GetResponse("SELECT m.nMsgId, m.sAdminName, m.nSubCategoryId, c.sSubCategoryName, m.sContent, m.dSentDate " +
                "FROM ClientMail m JOIN SubCategory c ON c.nSubCategoryId = m.nSubCategoryId WHERE m.nMsgId = @p0 AND m.sFlag = @p1 AND m.sClientId = @p2", nId, sFlag, ClientId);
            // Overwrites the true that GetResponse always sets, so the status means a matching
            // mail was found.
            objGenericRes.ResponseStatus = objGenericRes.ResponseDataset.Tables[0].Rows.Count > 0;
            if (objGenericRes.ResponseStatus)
            {
                DataRow dr = objGenericRes.ResponseDataset.Tables[0].Rows[0];
                MsgID = Convert.ToInt32(dr["nMsgId"]);
                AdminName = Convert.ToString(dr["sAdminName"]);
                SubCategory = Convert.ToString(dr["nSubCategoryId"]);
                SubCategoryName = Convert.ToString(dr["sSubCategoryName"]);
                Content = Convert.ToString(dr["sContent"]);
                SentDate = Convert.ToDateTime(dr["dSentDate"]);
            }
            return objGenericRes;
        }
        /// <summary>
        /// Stores a mail that the client sends; MsgID is the mail that it answers, if any.
        /// </summary>
        public void InsertClientMails()
        {
            using (SqliteConnection con = new SqliteConnection(strConString))
            {
                con.Open();
                // Value order must follow the placeholders. For example, SubCategory is @p4 and
                // fills nSubCategoryId, and MsgID is @p7 and fills nReplyToId. MsgID is 0 on a new
                // instance, or the id that GetMailDetailsForClient last loaded.
                GetCommand(con, "INSERT INTO ClientMail (sFlag, sClientId, sGroupId, sClientName, sAdminName, nSubCategoryId, sContent, dSentDate, nReplyToId) " +
                    "VALUES ('S', @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    ClientId, GroupId, ClientName, AdminName, SubCategory, Content, DateTime.Now, MsgID).ExecuteNonQuery();
            }
        }

        private GenericResponse GetResponse(string sSql, params object[] oValues)
        {
            GenericResponse objGenericRes = new GenericResponse();
            objGenericRes.ResponseDataset = new DataSet();
            using (SqliteConnection con = new SqliteConnection(strConString))
            {
                // The adapter opens the closed connection for the fill and closes it afterwards.
                // Query errors are not caught, so the caller gets them.
                new SqliteDataAdapter(GetCommand(con, sSql, oValues)).Fill(objGenericRes.ResponseDataset);
            }
            objGenericRes.ResponseStatus = true;
            return objGenericRes;
        }

        private SqliteCommand GetCommand(SqliteConnection con, string sSql, params object[] oValues)
        {
            SqliteCommand cmd = new SqliteCommand(sSql, con);
            for (int i = 0; i < oValues.Length; i++)
            {
                // Names follow the argument index. With three values, they are bound as @p0, @p1
                // and @p2.
                cmd.Parameters.AddWithValue("@p" + i, oValues[i]);
            }
            return cmd;
        }
    }
}
