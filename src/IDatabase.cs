/*
 * Declares the contract for a file-based database: opening, closing, upgrading, compacting and
 * repairing a file with optional credentials and extra connection settings, plus helpers that
 * build connections, commands and parameters and run SQL. A delegate and event-args class let
 * subscribers receive provider, connection string, filename and version through
 * DatabaseUpdateEvent.
 */
using System.Data.Common;

namespace Rendazo.MeinGeld.DatabaseAccess.DatabaseInterfaces
{
  using System;

  /// <summary>
  /// Payload for DatabaseUpdateEvent; its members are public mutable fields, so handlers read
  /// whatever the raiser assigned.
  /// </summary>
  public class DatabaseUpdateEventArgs : EventArgs
  {
    public string Provider;

    /// <summary>
    ///  Parameters for connection.
    ///  It is semicolon separated.
    /// </summary>
    public string ConnectionString;

    public string Filename;

    public Version DatabaseVerison;
  }

  public delegate void DatabaseUpdateEventHandler(object sender, DatabaseUpdateEventArgs args);

  public interface IDatabase
  {
    void Open(string filename, string username=null, string password=null, string additionalConnectionString=null);
    bool IsOpen { get; }
    void Close();
    void Upgrade(string filename, string username = null, string password = null,
      string additionalConnectionString = null);

    void ChangePassword(string oldPassword, string newPassword);

    bool CheckPassword(string filename, string username, string password, string additionalConnectionString);

    string ConnectionString { get; set; }

    event DatabaseUpdateEventHandler DatabaseUpdateEvent;

    DbConnection GetProviderConnection();

    DbConnection GetConnection();

    DbCommand CreateCommand(string query);

    DbParameter CreateParameter(string name);

    void ExecSqlNonQuery(string sqlStatement);

    object ExecSqlScalar(string sqlStatement);

    /// <summary>
    /// The connection comes back through the out parameter, so the caller holds it alongside the
    /// reader and can close it once reading ends.
    /// </summary>
    DbDataReader ExecSqlReader(string sqlStatement, out DbConnection connection);

    void Compact(string filename, string username, string password, string additionalConnectionString, bool useTempPath);

    void Repair(string filename, string username, string password, string additionalConnectionString, bool useTempPath);
    string Provider { get; set; }
    string UserName { get; set; }
    string UserPassword { get; set; }
    string Filename { get; }
  }
}
