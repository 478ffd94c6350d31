/*
 * Remembers, for each looked-up word, the last kind of click that triggered the lookup, keeping
 * one data file per source and target language pair. The constructor loads the file into two
 * parallel stores: Data holds raw "word=value" lines with the newest first, and Index maps each
 * lowercased word to its current value. SetLastClick updates both stores and either saves at once
 * or marks the data as changed. Destroy, which the finalizer also calls, writes the file when
 * changes are still pending and then empties memory. GetLastClick reads Index only and can also
 * try inflected forms produced by GetEvolveWords.
 */
using System;

namespace ClickEngine
{
	/// <summary>
	/// 此类是为DataBase模块提供的专用引擎
	/// 该类主要用于记录用户查询的词汇和上次的点击类型，
	/// 提供任意一个词汇，获得用户上次的点击类型：线索、左右、展开、扩展、收起；
	/// 每种源语言和目标语言的组合使用各自的数据文件。
	/// </summary>
	public class ClickEngine
	{
		/// <summary>
		/// 获得原始来源
		/// </summary>
		public int SourceLanguage 
		{
			get
			{
				return _sourceLanguage;
			}
		}
		private int _sourceLanguage = 0;
		/// <summary>
		/// 获得目标来源
		/// </summary>
		public int TargetLanguage 
		{
			get
			{
				return _targetLanguage;
			}
		}
		private int _targetLanguage = 0;
		/// <summary>
		/// 获得文件存放的路径
		/// </summary>
		public string Path 
		{
			get
			{
				return _path;
			}
		}
		private string _path = "";
		/// <summary>
		/// 获得用户点击存储文件的名字
		/// </summary>
		public string FileName 
		{
			get
			{
				return _fileName;
			}
		}
		private string _fileName = "";
		/// <summary>
		/// 获得用户点击文件的路径及名字
		/// </summary>
		public string WholeFileName 
		{
			get
			{
				return _path + "/" + _fileName;
			}
		}
		/// <summary>
		/// Raw lines in newest-first order, the exact content written to disk; SetLastClick may
		/// leave several lines for one word here.
		/// </summary>
		private System.Collections.ArrayList Data = new System.Collections.ArrayList();
		/// <summary>
		/// Word to value lookup, keyed by the lowercased word; it holds one entry per word while
		/// Data may hold repeats.
		/// </summary>
		private System.Collections.SortedList Index = new System.Collections.SortedList();
		private bool IsDataChanged = false;
		/// <summary>
		/// Caps how many lines LoadData reads; SetLastClick does not check it.
		/// </summary>
		public int MaxCount = 10000;
		/// <summary>
		/// 返回用户点击数的存储类型：
		/// 如果表示需要每次都保存则为true,而如果需要最后统一保存，则为False；
		/// 设置用户点击数的存储类型：
		/// 将它设置为true表示需要每次查询后都将用户数据保存到文件；
		/// 将它设置为false表示需要当关闭查询时统一保存用户点击数据,这样将能节省时间，因为不需要每次进行保存
		/// </summary>
		public bool SaveInTime 
		{
			get
			{
				return _saveInTime;
			}
			set
			{
				_saveInTime = value;
			}
		}
		private bool _saveInTime = false;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="path">用户存放点击数据的路径，点击数据引擎会自动命名文件</param>
		/// <param name="sourceLan">源语言</param>
		/// <param name="targetLan">目标语言</param>
		public ClickEngine(string path,int sourceLan,int targetLan)
		{
			_sourceLanguage = sourceLan;
			_targetLanguage = targetLan;
			// A null or blank path returns before the file name is built or anything is loaded, so
			// _fileName stays "" and later saves target "/" joined with an empty name.
			if(path == null)
			{
				return;
			}
			path = path.Trim();
			if(path.Length < 1)
			{
				return;
			}
			// Only a trailing backslash is removed because WholeFileName adds its own "/"
			// separator.
			if(path.EndsWith(@"\"))
			{
				path = path.Substring(0,path.Length -1);
			}
			_path = path;
			// For example, sourceLan 1 and targetLan 2 give "1-2-clk.dat".
			_fileName = sourceLan.ToString() + "-" + targetLan.ToString() + @"-clk.dat";
			LoadData(WholeFileName);
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public void Destroy()
		{
			// In SaveInTime mode each change has already been written, so only deferred changes
			// are flushed here.
			if(IsDataChanged && (!SaveInTime))
			{
				SaveDataToFile();
			}
			UnLoadData();
		}

		/// <summary>
		/// 根据用户词汇得到查询类型。类型包括：线索、左邻右邻、扩展、展开、收起五种。
		/// </summary>
		/// <param name="wordName">用户输入的词汇</param>
		/// <returns>查询类型</returns>
		public string GetLastClick(string wordName)
		{
			return GetLastClick(wordName,false);
		}

		/// <summary>
		/// 根据用户词汇得到查询类型。类型包括：线索、左邻右邻、扩展、展开、收起五种. cs:clue neighbor expend expand collapse
		/// </summary>
		/// <param name="wordName">用户输入的词汇</param>
		/// <param name="isIncludeEvolved">是否加以词形变换？true：变换；false不要变换</param>
		/// <returns>查询类型</returns>
		public string GetLastClick(string wordName,bool isIncludeEvolved)
		{
			string clkType = "";
			if(wordName == null)
			{
				return "";
			}
			wordName = wordName.Trim().ToLower();
			if(wordName.Length < 1)
			{
				return "";
			}
			// An empty Index returns "" before any inflected form is tried.
			if(Index.Count < 1)
			{
				return "";
			}

			try
			{
				if(Index.Contains(wordName))
				{
					clkType = (string)Index[wordName];
					if(clkType == null)
					{
						clkType = "";
					}
				}
			}
			catch
			{
			}

			// A hit on an inflected form replaces a direct hit; for "studies" the lookup also
			// tries "study" and returns its value when one exists.
			if(isIncludeEvolved)
			{
				System.Collections.ArrayList evolvedWords = GetEvolveWords(wordName,SourceLanguage);
				string ewName = "";
				string ewClkType = "";
				if(evolvedWords.Count > 0)
				{
					for(int i=0;i<evolvedWords.Count;i++)
					{
						ewName = (string)evolvedWords[i];
						// Passing false keeps the inflected lookup one level deep.
						ewClkType = GetLastClick(ewName,false);
						if(ewClkType.Length > 0)
						{
							clkType = ewClkType;
							break;
						}
					}
				}
			}
			return clkType;
		}
		/// <summary>
		/// 设置用户上次点击的类型： cs: clue neighbor expend expand collapse
		/// </summary>
		/// <param name="wordName">用户输入词汇</param>
		/// <param name="value">引起查询的类型（包括：线索、左邻右邻、扩展、展开、收起五种）</param>
		public void SetLastClick(string wordName,string value)
		{
			if(wordName == null ||  value == null)
			{
				return;
			}
			wordName = wordName.Trim().ToLower();
			if(wordName.Length < 1)
			{
				return;
			}
			value = value.Trim();
			if(value.Length < 1)
			{
				return;
			}
			// The line is cut at the last '=' when loading, so a word holding '=' reads back whole.
			string newData = wordName + "=" + value;
			try
			{
				// Inserting at position 0 keeps the newest line first, so when the file is
				// reloaded the newest value for a word is the one that survives.
				Data.Insert(0,newData);
			}
			catch
			{
			}
			if(!Index.Contains(wordName))
			{
				try
				{
					Index.Add(wordName,value);
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					Index[wordName] = value;
				}
				catch
				{
				}
			}
			IsDataChanged = true;
			if(SaveInTime)
			{
				SaveDataToFile();
			}
		}

		/// <summary>
		/// 将用户点击数据文件装载到内存里。
		/// </summary>
		private void LoadData(string fileName)
		{
			UnLoadData();
			if(!IsFileExists(fileName))
			{
				return;
			}
			if(GetFileSize(fileName) == 0)
			{
				return;
			}
			System.IO.StreamReader sr = null;
			try
			{
				sr = new System.IO.StreamReader(fileName);
				string strLine = "";
				string strName = "";
				string strValue = "";
				int strLen = 0;
				while((strLine = sr.ReadLine()) != null)
				{
					strLine = strLine.Trim();
					strLen = strLine.Length;
					if(strLen > 0)
					{
						// For "a=b=clue" the name is "a=b" and the value is "clue"; lines without
						// '=' give an empty name and are skipped.
						int eqPos = strLine.LastIndexOf('=');
						strName = eqPos < 0 ? "" : strLine.Substring(0,eqPos).Trim().ToLower();
						strValue = eqPos < 0 ? "" : strLine.Substring(eqPos + 1).Trim();
						if(strName.Length > 0 && strValue.Length > 0)
						{
							// Stops reading once Data reaches MaxCount, so with the default of
							// 10000 any later lines are dropped.
							if(Data.Count >= MaxCount)
							{
								break;
							}
							else
							{
								try
								{
									// For a repeated word, Add throws before Data.Add runs, so
									// only the first line for that word is kept, and in a saved
									// file that line is the newest one.
									Index.Add(strName,strValue);
									Data.Add(strLine);
								}
								catch
								{
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if(sr != null)
				{
					sr.Close();
				}
			}
			// Cleared even when reading failed, because memory now matches what could be read.
			IsDataChanged = false;
		}

		private void SaveDataToFile()
		{
			// With nothing in Data the existing file is left untouched and IsDataChanged stays as
			// it was.
			if(Data.Count < 1)
			{
				return;
			}
			string wholeFileName = WholeFileName;
			string tempFileName = wholeFileName + ".tmp";
			try
			{
				// Lines go to a "<name>.tmp" file first, so an interrupted write leaves the
				// previous file in place.
				System.IO.StreamWriter sw =  new System.IO.StreamWriter (tempFileName,false);
				try
				{
					string strLine = "";
					for(int i=0;i<Data.Count;i++)
					{
						strLine = (string)Data[i];
						sw.WriteLine(strLine);
					}
				}
				catch(Exception e)
				{
					string err = e.Message;
					// Rethrowing sends the error to the outer catch, which skips the delete and
					// move, while finally still closes the writer.
					throw;
				}
				finally
				{
					if(sw != null)
					{
						sw.Flush();
						sw.Close();
					}
				}
				if(System.IO.File.Exists(wholeFileName))
				{
					try
					{
						// The old file is deleted only after Data was fully written to the
						// temporary file, which then replaces it.
						System.IO.File.Delete(wholeFileName);
					}
					catch
					{
					}
				}
				// If the old file could not be deleted, Move throws, the outer catch swallows it,
				// and the change flag stays set.
				System.IO.File.Move(tempFileName,wholeFileName);
				IsDataChanged = false;
			}
			catch(Exception e)
			{
				string err = e.Message;
			}
			// IsDataChanged is cleared only after a successful write, so a failed save is
			// tried again later.
		}

		private void UnLoadData()
		{
			try
			{
				Data.Clear();
				Index.Clear();
			}
			catch
			{
			}
		}

		#region Tools
		/// <summary>
		/// 判断某文件是否存在,存在返回true otherwise false
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool isExist = false;
			if(fileName == null)
			{
				return false;
			}
			if(fileName.Length < 1)
			{
				return false;
			}
			try
			{
				isExist = System.IO.File.Exists(fileName);
			}
			catch
			{
				isExist = false;
			}
			return isExist;
		}
		/// <summary>
		/// 取消一个文件的只读属性
		/// </summary>
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName))
			{
				return;
			}
			try
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
				System.IO.FileAttributes fileAttr = fileInfo.Attributes;
				// Clears only the ReadOnly bit and keeps all other attributes.
				if((fileAttr & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
				{
					fileAttr = fileAttr & ~System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName,fileAttr);
				}
			}
			catch
			{
			}
		}
        /// <summary>
        /// 获得文件的大小；返回0 表示文件大小为 0
        /// </summary>
        public long GetFileSize(string fileName)
        {
            // Returns 0 for a null or empty name, a missing file or any error, so callers cannot
            // tell an empty file from a missing one.
            long fileSize = 0;
            if (fileName == null)
            {
                return 0;
            }
            if (fileName.Length < 1)
            {
                return 0;
            }
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
                if (!fileInfo.Exists)
                {
                    return 0;
                }
                fileSize = fileInfo.Length;
            }
            catch
            {
                fileSize = 0;
            }
            return fileSize;
        }
		public string Get1String(string value,char split)
		{
			string str1 = value;
			if(value == null)
			{
				return "";
			}
			if(value.Length <1)
			{
				return "";
			}
			// Splits at the first separator: "a=b=c" with '=' gives "a", and input without the
			// separator gives "".
			int begPos = value.IndexOf(split);
			if(begPos < 0)
			{
				return "";
			}
			str1 = value.Substring(0,begPos);
			return str1;
		}

		public string Get2String(string value,char split)
		{
			string str2 = value;
			if(value == null)
			{
				return "";
			}
			if(value.Length <1)
			{
				return "";
			}
			// Takes the text after the first separator: "a=b=c" with '=' gives "b=c", and input
			// without the separator gives "".
			int begPos = value.IndexOf(split);
			if(begPos < 0)
			{
				return "";
			}
			str2 = value.Substring(begPos + 1);
			return str2;
		}

		public System.Collections.ArrayList GetEvolveWords (string name,int lanId)
		{		
			System.Collections.ArrayList resultWords = new System.Collections.ArrayList();
			string evolvedWord = "";
			// Only language 1 produces forms, and the checks run in order, so "ies", "ied" and
			// "ier" are tested before the plain "s" suffix.
			if(lanId == 1)
			{
				if(name.EndsWith("ies") || name.EndsWith("ied") || name.EndsWith("ier"))
				{
					evolvedWord = name.Substring(0,name.Length -3) + "y";
					resultWords.Add(evolvedWord);
					return resultWords;
				}
				else if(name.EndsWith("s"))
				{
					evolvedWord = name.Substring(0,name.Length -1);
					resultWords.Add(evolvedWord);
					return resultWords;
				}
				else if(name.EndsWith("ing"))
				{
					// "ing" yields two candidates, for example "making" gives "mak" and then
					// "make", and GetLastClick uses the first one that has a value.
					evolvedWord = name.Substring(0,name.Length - 3);
					resultWords.Add(evolvedWord);
					evolvedWord = name.Substring(0,name.Length - 3) + "e";
					resultWords.Add(evolvedWord);
					return resultWords;
				}
				else if(name.EndsWith("ed"))
				{
					// "ed" is always replaced by "e", so "used" gives "use" and "played" gives
					// "playe".
					evolvedWord = name.Substring(0,name.Length - 2) + "e";
					resultWords.Add(evolvedWord);
					return resultWords;
				}
			}
			return resultWords;
		}
		#endregion

		/// <summary>
		/// Destroy runs again during finalization, so deferred changes are still saved if Destroy
		/// was never called.
		/// </summary>
		~ClickEngine()
		{
			Destroy();
		}
	}
}
