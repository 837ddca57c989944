/*
 * Registers the SQLite provider under a name, fills DatabaseUpdateEventArgs from the first
 * command-line argument and calls the handler directly. The handler resolves the factory by that
 * name, opens the file and prints its name, version and tables.
 */
namespace Rendazo.MeinGeld.DatabaseAccess.DatabaseInterfaces.Example
{
  using System;
  using System.Data.Common;
  using Microsoft.Data.Sqlite;

  /// <summary>
  /// Reaches a database again from DatabaseUpdateEventArgs alone, as a listener of
  /// DatabaseUpdateEvent does after an update.
  /// </summary>
  public static class Program
  {
    /// <summary>
    /// RegisterFactory and GetFactory must use this same name, or the lookup fails.
    /// </summary>
    private const string ProviderName = "Microsoft.Data.Sqlite";

    public static void Main(string[] args)
    {
      // What an IDatabase implementation does: register its provider, then raise the event.
      DbProviderFactories.RegisterFactory(ProviderName, SqliteFactory.Instance);
      DatabaseUpdateEventHandler handler = OnDatabaseUpdate;
      // Needs at least one argument, otherwise args[0] throws. The sender is null and is not read.
      handler(null, new DatabaseUpdateEventArgs
      {
        Provider = ProviderName,
        ConnectionString = "Data Source=" + args[0],
        Filename = args[0],
        DatabaseVerison = new Version(1, 0)
      });
    }

    private static void OnDatabaseUpdate(object sender, DatabaseUpdateEventArgs args)
    {
      Console.WriteLine("{0}, version {1}", args.Filename, args.DatabaseVerison);
      // Resolves only because Main registered the factory first.
      DbProviderFactory factory = DbProviderFactories.GetFactory(args.Provider);
      using (DbConnection connection = factory.CreateConnection())
      {
        connection.ConnectionString = args.ConnectionString;
        connection.Open();
        using (DbCommand command = connection.CreateCommand())
        {
          // Binding "table" leaves out indexes, views and triggers, and the names come out sorted.
          command.CommandText = "SELECT name FROM sqlite_master WHERE type = @type ORDER BY name";
          DbParameter type = command.CreateParameter();
          type.ParameterName = "@type";
          type.Value = "table";
          command.Parameters.Add(type);
          using (DbDataReader reader = command.ExecuteReader())
          {
            // Column 0 is the only selected column, name.
            while (reader.Read())
              Console.WriteLine("  " + reader.GetString(0));
          }
        }
      }
    }
  }
}
