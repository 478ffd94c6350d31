using System;

namespace WelraNor.DictManager
{
	/// <summary>
	/// 词典的库属性：与术语库的库属性窗口相同，说明写入词典
	/// </summary>
	public class frmModifyDatabase : WelraNor.TermManager.frmModifyDatabase
	{
		/// <summary>
		/// 服务器的词典列表已带创建者和创建日期
		/// </summary>
		protected override void ReadNetCreateInfo(model.Database db)
		{
		}

		protected override bool SetDescription(string val)
		{
			if (Global.IsDBmanagerNetVer)
			{
				return GlobalNetEngines.netDictEngine.SetDictDBInfoValue(this.DB.name,"Description",val);
			}
			DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(this.DB.name);
			if (engine == null) return false;
			engine.SetDescription(val);
			return true;
		}
	}
}
