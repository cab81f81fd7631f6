using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class prcdebug_x : GXProcedure
	{
		public prcdebug_x( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( String aP0_Pgmname ,
		                     String aP1_Texto )
		{
			AV8Linea = DateTimeUtil.ServerNow( context, "DEFAULT").ToString("yyyy-MM-dd HH:mm:ss")+" "+aP0_Pgmname+" "+aP1_Texto+Environment.NewLine;
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug_x.log"), AV8Linea);
		}

		private String AV8Linea ;
	}
}
