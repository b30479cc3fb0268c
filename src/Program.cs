/*
 * Lists the SQL Server instances that SqlDataSourceEnumerator finds and writes them to
 * sqlservers.txt in the working directory, one per line. Success exits with code 0 and any
 * exception exits with 1.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Sql;

class Program
{
    static int Main()
    {

        try
        {
            SqlDataSourceEnumerator locator = SqlDataSourceEnumerator.Instance;
            DataTable instances = locator.GetDataSources();
            SaveData(instances);
            Environment.Exit(0);
            return 0;
        }
        catch (Exception)
        {
            Environment.Exit(1);
            return 1;
        }
    }

    static void SaveData(DataTable table)
    {
        // FileMode.Create replaces any earlier file.
        using (FileStream stream = new FileStream("sqlservers.txt", FileMode.Create))
        using (StreamWriter sw = new StreamWriter(stream))
        {
            foreach (DataRow row in table.Rows)
            {
                // The line is built column by column, e.g. server DB1 with instance SQLEXPRESS
                // gives DB1\SQLEXPRESS, while an empty instance leaves just DB1.
                string line = string.Empty;
                foreach (DataColumn col in table.Columns)
                {
                    // DBNull values become an empty string here, so a missing instance name fails
                    // the IsNullOrEmpty check and adds no backslash.
                    string val = row[col].ToString();
                    if (col.ColumnName == "ServerName")
                        line += val;
                    else if (col.ColumnName == "InstanceName")
                    {
                        if (!string.IsNullOrEmpty(val)) 
                            line = line + "\\" + val;
                    }
                }
                sw.WriteLine(line);
            }
        }

    }
}
