/*
 * Build step of X.AliFaFa.Data.csproj: runs the schema script (UserData.sql) into a new SQLite file,
 * the template database UserData.MDB. Usage: mono MakeUserData.exe <script> <database>.
 */
using System.IO;
using Mono.Data.Sqlite;

internal static class MakeUserData
{
    private static int Main(string[] args)
    {
        string temp = args[1] + ".tmp";
        File.Delete(temp);
        using (var connection = new SqliteConnection("Data Source=" + temp + ";Version=3"))
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = File.ReadAllText(args[0]);
                command.ExecuteNonQuery();
            }
        }
        File.Copy(temp, args[1], true);
        File.Delete(temp);
        return 0;
    }
}
