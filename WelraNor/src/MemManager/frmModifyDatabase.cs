using System;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 记忆库的库属性：与术语库的库属性窗口相同，说明写入记忆库
	/// </summary>
	public class frmModifyDatabase : WelraNor.TermManager.frmModifyDatabase
	{
		/// <summary>
		/// 服务器的记忆库列表已带创建者和创建日期
		/// </summary>
		protected override void ReadNetCreateInfo(model.Database db)
		{
		}

		/// <summary>
		/// 服务器没有修改记忆库说明的方法，网络版只改本窗口的显示
		/// </summary>
		protected override bool SetDescription(string val)
		{
			if (Global.IsDBmanagerNetVer) return false;
			MemEngine.MemEngine engine = GlobalEngines.memEngines.GetEngineByName(this.DB.name);
			if (engine == null) return false;
			engine.SetDescription(val);
			return true;
		}
	}
}
