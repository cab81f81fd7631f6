// Stand-in for the GeneXus runtime's data access and for SQL Server: runs each cursor's SQL on the data store's SQLite file (GeneXus.Data).
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using GeneXus.Application;
using Mono.Data.Sqlite;
namespace GeneXus.Data
{
	public interface IGxDataStore
	{
		SqliteConnection Connection { get; }
		void Close( );
	}

	public class GxDataStore : IGxDataStore
	{
		public GxDataStore( String datasource )
		{
			this.datasource = datasource;
		}

		public SqliteConnection Connection
		{
			get
			{
				if ( connection == null )
				{
					connection = new SqliteConnection("Data Source=" + datasource);
					connection.Open();
				}
				return connection;
			}
		}

		public void Close( )
		{
			if ( connection != null )
			{
				connection.Close();
				connection = null;
			}
		}

		private String datasource ;
		private SqliteConnection connection ;
	}

	public static class DataStoreUtil
	{
		public static void LoadDataStores( IGxContext context )
		{
			foreach ( String key in ConfigurationManager.AppSettings.AllKeys )
			{
				Match name = Regex.Match(key, "^Connection-(.+)-Datasource$");
				if ( name.Success )
				{
					context.DataStores[name.Groups[1].Value] = new GxDataStore(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[key]));
				}
			}
		}
	}
}

namespace GeneXus.Data.NTier
{
	public enum GxErrorMask
	{
		GX_NOMASK
	}

	public class CursorDef
	{
		public CursorDef( String name, String stmt, bool generic, GxErrorMask errMask, bool hasNested, IDataStoreHelper parent, int blockSize, bool cached )
		{
			this.stmt = stmt;
		}

		public readonly String stmt ;
	}

	public interface ICursor
	{
		CursorDef Definition { get; }
	}

	public class Cursor : ICursor
	{
		public Cursor( CursorDef def )
		{
			Definition = def;
		}

		public CursorDef Definition { get; private set; }
	}

	public class ForEachCursor : Cursor
	{
		public ForEachCursor( CursorDef def ) : base(def)
		{
		}
	}

	public interface IFieldGetter
	{
		long getLong( int column );
		int getInt( int column );
		short getShort( int column );
		String getVarchar( int column );
		String getString( int column, int length );
		String getLongVarchar( int column );
		DateTime getGXDate( int column );
		DateTime getGXDateTime( int column );
		bool wasNull( );
	}

	public interface IDataStoreHelper
	{
		ICursor[] getCursors( );
		void getResults( int cursor, IFieldGetter rslt, Object[] buf );
		String getDataStoreName( );
	}

	public class DataStoreHelperBase
	{
		public String getDataStoreName( )
		{
			return "Default";
		}
	}

	public interface IDataStoreProvider
	{
		void execute( int cursor, Object[] parms );
		short getStatus( int cursor );
		void close( int cursor );
	}

	public class DataStoreProvider : IDataStoreProvider
	{
		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			cursors = helper.getCursors();
			readers = new SqliteDataReader[cursors.Length];
			status = new short[cursors.Length];
		}

		public void execute( int cursor, Object[] parms )
		{
			close(cursor);
			SqliteCommand command = context.GetDataStore(helper.getDataStoreName()).Connection.CreateCommand();
			command.CommandText = Regex.Replace(cursors[cursor].Definition.stmt, @"\s+WITH \(NOLOCK\)|\s*OPTION \([^)]*\)", "", RegexOptions.IgnoreCase);
			MatchCollection markers = Regex.Matches(command.CommandText, @":[A-Za-z_]\w*");
			for ( int i = 0 ; i < markers.Count ; i++ )
			{
				Object parm = parms[i];
				if ( parm is DateTime )
				{
					DateTime date = (DateTime)parm;
					parm = date.ToString((date.TimeOfDay == TimeSpan.Zero) ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				}
				command.Parameters.AddWithValue(markers[i].Value, parm);
			}
			readers[cursor] = command.ExecuteReader();
			status[cursor] = 101;
			if ( readers[cursor].Read() )
			{
				status[cursor] = 0;
				helper.getResults(cursor, new FieldGetter(readers[cursor]), buffers[cursor]);
			}
		}

		public short getStatus( int cursor )
		{
			return status[cursor];
		}

		public void close( int cursor )
		{
			if ( readers[cursor] != null )
			{
				readers[cursor].Close();
				readers[cursor] = null;
			}
		}

		private IGxContext context ;
		private IDataStoreHelper helper ;
		private Object[][] buffers ;
		private ICursor[] cursors ;
		private SqliteDataReader[] readers ;
		private short[] status ;
	}

	public class FieldGetter : IFieldGetter
	{
		public FieldGetter( SqliteDataReader reader )
		{
			this.reader = reader;
		}

		public long getLong( int column )
		{
			Object value = getValue(column);
			return (value == null) ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}

		public int getInt( int column )
		{
			return (int)getLong(column);
		}

		public short getShort( int column )
		{
			return (short)getLong(column);
		}

		public String getVarchar( int column )
		{
			Object value = getValue(column);
			return (value == null) ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public String getString( int column, int length )
		{
			return getVarchar(column).PadRight(length);
		}

		public String getLongVarchar( int column )
		{
			return getVarchar(column);
		}

		public DateTime getGXDate( int column )
		{
			return getGXDateTime(column).Date;
		}

		public DateTime getGXDateTime( int column )
		{
			Object value = getValue(column);
			if ( value == null )
			{
				return DateTime.MinValue;
			}
			if ( value is DateTime )
			{
				return (DateTime)value;
			}
			return DateTime.ParseExact(value.ToString(), new String[] {"yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd"}, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		public bool wasNull( )
		{
			return lastNull;
		}

		private Object getValue( int column )
		{
			lastNull = reader.IsDBNull(column - 1);
			return lastNull ? null : reader.GetValue(column - 1);
		}

		private SqliteDataReader reader ;
		private bool lastNull ;
	}
}
