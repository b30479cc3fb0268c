// Stand-in for the Windows-only .NET class: finds SQL Server instances by broadcast to UDP 1434.
using System.Data.Common;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace System.Data.Sql;

public class SqlDataSourceEnumerator : DbDataSourceEnumerator
{
    public static readonly SqlDataSourceEnumerator Instance = new SqlDataSourceEnumerator();

    public override DataTable GetDataSources()
    {
        // The table gets only ServerName and InstanceName columns in this stub, unlike the .NET
        // class, which also returns IsClustered and Version.
        DataTable table = new DataTable();
        table.Columns.Add("ServerName");
        table.Columns.Add("InstanceName");
        using UdpClient client = new UdpClient();
        client.EnableBroadcast = true;
        client.Client.ReceiveTimeout = 2000;
        client.Send(new byte[] { 2 }, 1, new IPEndPoint(IPAddress.Broadcast, 1434));
        IPEndPoint from = null;
        try
        {
            while (true)
            {
                byte[] reply = client.Receive(ref from);
                string text = Encoding.ASCII.GetString(reply, 3, reply[1] + reply[2] * 256);
                foreach (string record in text.Split(";;", StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] fields = record.Split(';');
                    table.Rows.Add(fields[1], fields[3] == "MSSQLSERVER" ? DBNull.Value : fields[3]);
                }
            }
        }
        catch (SocketException)
        {
        }
        return table;
    }
}
