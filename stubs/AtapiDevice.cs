// Stand-in for AtapiDevice, which reads the hard disk's identity through the Windows device
// driver, a device these machines lack. It holds only what frm_main_Load calls, and reads the
// serial that the Linux kernel reports for the n-th disk under /sys/block.
using System;
using System.IO;
namespace 批量搜索大师
{
    /// <summary>
    /// 硬盘信息
    /// </summary>
    public struct HardDiskInfo
    {
        public string SerialNumber;
    }
    public class AtapiDevice
    {
        /// <summary>
        /// 第 driveIndex 个硬盘的信息,内核不报序列号时 SerialNumber 为 null
        /// </summary>
        public static HardDiskInfo GetHddInfo(byte driveIndex)
        {
            HardDiskInfo hdd = new HardDiskInfo();
            try
            {
                // A disk is an entry with a device behind it; loop and zram devices have none.
                string[] disks = Array.FindAll(Directory.GetDirectories("/sys/block"), d => Directory.Exists(d + "/device"));
                Array.Sort(disks, StringComparer.Ordinal);
                foreach (string file in new string[] { "/serial", "/device/serial" })
                {
                    string path = disks[driveIndex] + file;
                    if (hdd.SerialNumber == null && File.Exists(path))
                    {
                        hdd.SerialNumber = File.ReadAllText(path).Trim();
                    }
                }
            }
            catch { }
            return hdd;
        }
    }
}
