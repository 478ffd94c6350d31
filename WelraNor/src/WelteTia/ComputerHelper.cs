/*
 * Reads machine identifiers: processor id, baseboard and BIOS serial numbers, first
 * physical-medium serial, and machine name. It uses WMI through System.Management and falls back
 * to Environment and DNS. Each method returns an empty string rather than throwing when a lookup
 * fails.
 */
using System;
using System.Net;
using System.Management;

namespace WelteTia
{
	public class ComputerHelper
	{
		public ComputerHelper()
		{
			
		}
		
		/// <summary>
		/// 获取CPU ID号, 有备用信息
		/// </summary>
		public static string GetCpuID() {
			return GetComputerPropertyValue("Win32_Processor","ProcessorId");
		}
		
		/// <summary>
		/// 获取主板制造号
		/// </summary>
		public static string GetMotherboardSN() {
			return GetComputerPropertyValue("Win32_BaseBoard","SerialNumber");
		}
		
		
		/// <summary>
		/// 获取主板生产时的唯一序列号
		/// </summary>
		public static string GetBiosSN() {
			return GetComputerPropertyValue("Win32_BIOS","SerialNumber");
		}
		

		/// <summary>
		/// 通过WMI获取计算机相关信息
		/// infoName为信息名称
		/// propertyName为属性名
		/// </summary>
		public static string GetComputerPropertyValue(string infoName,string propertyName) {
			string strInfo = "";
			// Null or empty arguments return "" without querying WMI.
			if (infoName == null || propertyName == null) return strInfo;
			if (infoName.Length<1 || propertyName.Length<1) return strInfo;

			try {
				System.Management.ManagementClass managementClass = new System.Management.ManagementClass(infoName);
				System.Management.ManagementObjectCollection instances = managementClass.GetInstances();
				string value="";
				// Only the first instance of the class is read. With no instances the result is
				// "". A null property value throws inside the try, and that also yields "".
				foreach (System.Management.ManagementObject mo in instances)
				{
					value=mo.Properties[propertyName].Value.ToString();
					break;
				}
				strInfo = value;
			} 
			catch {}
			if (strInfo == null) strInfo = "";

			return strInfo;
		}
		
		
		/// <summary>
		/// 获取硬盘ID
		/// </summary>
		/// <returns></returns>
		public static string GetHardDiskID()
		{
			string strInfo = "";
			try {
			// Takes the serial of the first physical medium WMI returns. With no rows, or on any
			// error, the result is "".
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");          
			string id = "";
			foreach (ManagementObject mo in searcher.Get())            
			{
				id = mo["SerialNumber"].ToString().Trim();
				break;
			}             
			return id;
            } 
			catch {}
			if (strInfo == null) strInfo = "";

			return strInfo;
		}
		
		
		
		/// <summary>
		/// 获取计算机名
		/// </summary>
		public static string GetComputerName()
		{
			string strInfo = "";
			try {
				// The machine name is lowercased. If it is empty, the user name is used. If
				// Environment throws, the DNS host name is tried, and "" is returned if that fails
				// too.
				string mm = System.Environment.MachineName.ToLower();;
				if (mm.Length < 1) {
					mm = System.Environment.UserName;
				}
				strInfo = mm;
			} 
			catch {
				try {
				    strInfo = System.Net.Dns.GetHostName();
				}
				catch {}
			}

			if (strInfo == null) strInfo = "";
			return strInfo;
		}
	}
}
