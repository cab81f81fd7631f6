using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs
{
	public class prcgetparm : GXProcedure
	{
		public prcgetparm( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( String aP0_ParmId ,
		                     out String aP1_ParmValor )
		{
			this.AV8ParmId = aP0_ParmId;
			this.AV9ParmValor = "";
			initialize();
			executePrivate();
			aP1_ParmValor = this.AV9ParmValor;
		}

		void executePrivate( )
		{
			pr_default.execute(0, new Object[] {AV8ParmId});
			if ( pr_default.getStatus(0) != 101 )
			{
				AV9ParmValor = P00PG2_A2ParmValor[0];
			}
			pr_default.close(0);
		}

		public override void initialize( )
		{
			P00PG2_A2ParmValor = new String[] {""} ;
			pr_default = new DataStoreProvider(context, new prcgetparm__default(),
				new Object[][] {
					new Object[] {
					P00PG2_A2ParmValor
					}
				}
			);
		}

		private String AV8ParmId ;
		private String AV9ParmValor ;
		private IDataStoreProvider pr_default ;
		private String[] P00PG2_A2ParmValor ;
	}

	public class prcgetparm__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			 new ForEachCursor(def[0])
		};
	}

	private static CursorDef[] def;
	private void cursorDefinitions( )
	{
		if ( def != null )
			return;
		def= new CursorDef[] {
			new CursorDef("P00PG2", "SELECT ParmValor FROM Parametros WHERE ParmId = :AV8ParmId",true, GxErrorMask.GX_NOMASK, false, this,0,true )
		};
	}

	public void getResults( int cursor ,
			  IFieldGetter rslt ,
			  Object[] buf )
	{
		switch ( cursor )
		{
				case 0 :
				((String[]) buf[0])[0] = rslt.getVarchar(1);
				return;
		}
	}

}

}
