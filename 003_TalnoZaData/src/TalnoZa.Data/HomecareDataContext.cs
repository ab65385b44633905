/*
 * Data context for the repositories. Its one added method calls a stored procedure and hands back
 * both the procedure's output parameter and its return code.
 */
using max = digitalmesh.Framework.Max;
using digitalmesh.Framework.Data;
using TalnoZa.Biz.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Reflection;

namespace TalnoZa.Data
{
	public class HomecareDataContext : DataContextBase
	{
		
		public HomecareDataContext(string appName) : base(appName) {
		}
		
		[Function(Name="dbo.usp_AgencyVersion")]
		public int GetAgencyVersion([Parameter(DbType="BigInt")] ref Int64? curVersion) {
			// The procedure name and parameter type are read from the attributes on this method.
			// curVersion is sent as input.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), curVersion);
			// Because the parameter is ref, position 0 holds the value the procedure wrote back.
			curVersion = ((Int64?)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}
	}
}
