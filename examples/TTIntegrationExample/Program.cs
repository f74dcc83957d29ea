/*
 * Drives the version-4 integration interface from the command line in a fixed order: initialize,
 * connect with the five arguments, then list the renamed strings. After that it checks read and
 * add rights on two tables, opens the add window for a defect, and reads back the connection
 * options. Last come disconnect and deinitialize. Exit code 2 means wrong argument count and 1
 * means initialization failed. Otherwise it returns 0, even when later steps report errors.
 */
using System;
using TTIntegrationDotNet;

namespace TTIntegrationExample
{
    /// <summary>
    /// Uses TTIntegrationDotNet as AlreliaTTVS does.
    /// Arguments: server address, port, user name, password, project name.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.WriteLine("usage: TTIntegrationExample.exe <server> <port> <user> <password> <project>");
                return 2;
            }
            // GetVersionSpecificInterface returns null for any version but 4, and "as" also yields
            // null on a type mismatch. So only 4 gives a usable object here.
            TTIntegration_v4 integration = TTVersionIndependent.GetVersionSpecificInterface(4) as TTIntegration_v4;
            ErrorCode result = integration.TTAPIInitialize(HostApp.VisualStudio);
            Console.WriteLine("Initialize: " + result);
            // Every later call needs an initialized library, so the program stops here on failure.
            if (result != ErrorCode.NoError)
            {
                return 1;
            }

            ConnectionInfo_v4 login = new ConnectionInfo_v4();
            login.ServerAddress = args[0];
            // Int16.Parse throws for ports above 32767. For example, "40000" fails here before any
            // connection is tried.
            login.ServerPort = Int16.Parse(args[1]);
            login.Username = args[2];
            login.Password = args[3];
            login.ProjectIdentifier.ProjectName = args[4];
            Console.WriteLine("Connect: " + integration.Connect(login) + ", connected: " + integration.IsConnected());

            RenamedStringInfoCollection_v1 renamedStrings = null;
            integration.GetRenamedStringList(ref renamedStrings);
            // The collection stays null if the call never fills it. The empty fallback lets the
            // loop run zero times instead of throwing.
            foreach (RenamedStringInfo_v1 renamed in renamedStrings ?? new RenamedStringInfoCollection_v1())
            {
                Console.WriteLine("Renamed: " + renamed.Tag + " = " + renamed.Value);
            }

            // Both checks on each table pass record ID 0.
            foreach (TableID table in new[] { TableID.tableID_Defects, TableID.tableID_Tasks })
            {
                Console.WriteLine(table + ": read " + integration.CanUserDoForSecurity(table, 0, SecurityType.Read) +
                    ", add " + integration.CanUserDoForSecurity(table, 0, SecurityType.Add));
            }

            ItemInfo_v1 defect = new ItemInfo_v1();
            defect.ItemType = TableID.tableID_Defects;
            // A ref argument must be definitely assigned. If the call leaves it alone, the output
            // shows number 0.
            uint addedID = 0;
            result = integration.OpenAddWin(defect, 0, ref addedID);
            Console.WriteLine("Add defect: " + result + ", number " + addedID);

            ConnectionInfo_v4 options = null;
            integration.GetConnectionOptions(ref options);
            // The options print only when GetConnectionOptions replaced the null it was given.
            if (options != null)
            {
                Console.WriteLine("Connection options: " + options.Username + "@" + options.ServerAddress + ":" + options.ServerPort + ", project " + options.ProjectIdentifier.ProjectName);
            }

            Console.WriteLine("Disconnect: " + integration.Disconnect() + ", connected: " + integration.IsConnected());
            Console.WriteLine("Deinitialize: " + integration.TTAPIDeinitialize());
            return 0;
        }
    }
}
