/*
 * Converts byte buffers to and from display text in the ReceiveMode and SendMode formats, stores
 * user names either as an XML file or as lines in Users.dat, grants the current account full
 * control over a folder, and empties or removes folders. The App_Data and Users.dat paths are
 * relative, so they resolve against the current working directory, while imglist and Logoico are
 * built from the application base directory. The methods share no state, but GetUserName reads the
 * file that Xml saves, and Read reads the file that Write appends to.
 */
using Aliyun.Acs.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Xml.Serialization;

namespace VelnoFen
{
    public static class Utilities
    {
        /// <summary>
        /// 将byte列表转换成指定接收格式文本
        /// </summary>
        /// <param name="bytesBuffer">byte列表对象</param>
        /// <param name="mode">接收模式</param>
        /// <param name="encoding">编码器</param>
        /// <returns>接收文本</returns>
        public static string BytesToText(List<byte> bytesBuffer, ReceiveMode mode, Encoding encoding)
        {
            // Collects the formatted bytes for the modes other than Character, and stays empty for
            // an empty buffer.
            string ReceiveText = "";

            if (mode == ReceiveMode.Character)
            {
                // Character mode decodes the whole buffer in one call, so a multi-byte character
                // spread over several bytes comes out whole.
                return encoding.GetString(bytesBuffer.ToArray());
            }
            else
            {
                foreach (byte bits in bytesBuffer)
                {
                    switch (mode)
                    {
                        case ReceiveMode.Hex:
                            // Bytes are not zero-padded, and each one gets a trailing space that
                            // is never trimmed: bytes 0x0A and 0xFF give "A FF ".
                            ReceiveText += Convert.ToString(bits, 16).ToUpper() + " ";
                            break;
                        case ReceiveMode.Decimal:
                            ReceiveText += Convert.ToString(bits, 10) + " ";
                            break;
                        case ReceiveMode.Octal:
                            ReceiveText += Convert.ToString(bits, 8) + " ";
                            break;
                        case ReceiveMode.Binary:
                            // Binary also drops leading zeros, so 5 gives "101 " rather than
                            // "00000101 ".
                            ReceiveText += Convert.ToString(bits, 2) + " ";
                            break;
                    }
                }
                return ReceiveText;
            }
        }

        /// <summary>
        /// 将文本转按十六进制格式换成字符
        /// </summary>
        /// <param name="text">指定的文本</param>
        /// <param name="mode">格式模式</param>
        /// <param name="encoding">编码器</param>
        /// <returns></returns>
        public static string ToSpecifiedText(string text, SendMode mode, Encoding encoding)
        {
            string tosText = "";
            // Character mode reads hex input and returns characters; Hex mode reads characters and
            // returns hex.
            switch (mode)
            {
                case SendMode.Character:
                    text = text.Trim();
                    List<byte> bytesBuffer = new List<byte>();
                    // Splits on spaces only, and RemoveEmptyEntries skips the empty tokens that
                    // repeated spaces would leave.
                    string[] texts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string data in texts)
                    {
                        // Each token must parse as a hex number that fits in a byte: a non-hex
                        // token throws FormatException and a value above FF throws
                        // OverflowException. With ASCII, "48 69" becomes "Hi".
                        bytesBuffer.Add(Convert.ToByte(data, 16));
                    }
                    tosText = encoding.GetString(bytesBuffer.ToArray());
                    break;
                case SendMode.Hex:
                    byte[] textBytes = encoding.GetBytes(text.ToCharArray());
                    foreach (byte textByte in textBytes)
                    {
                        // Output is not zero-padded: with ASCII a newline gives "A" rather than
                        // "0A".
                        tosText += Convert.ToString(textByte, 16).ToUpper() + " ";
                    }
                    break;
            }
            // Trim removes the trailing space left by Hex mode, and also strips outer whitespace
            // from decoded Character output.
            return tosText.Trim();
        }

        /// <summary>
        /// Builds a users root holding one user element for the given name, then saves the whole
        /// document, which overwrites the file instead of adding to it. xmlDoc must not already
        /// have a root element, because XmlDocument allows only one and AppendChild throws
        /// otherwise.
        /// </summary>
        public static void Xml(string username, System.Xml.XmlDocument xmlDoc)
        {
            System.Xml.XmlElement elem = xmlDoc.CreateElement("users");
            System.Xml.XmlElement son = xmlDoc.CreateElement("user");
            son.SetAttribute("username", username);
            elem.AppendChild(son);
            xmlDoc.AppendChild(elem);
            // The relative path resolves against the working directory, the same place GetUserName
            // loads from; the App_Data folder must already exist for Save to succeed.
            xmlDoc.Save("../../App_Data/Users.xml");
        }
        /// <summary>
        /// 读取用户名
        /// </summary>
        /// <returns></returns>
        public static List<string> GetUserName()
        {
            List<string> userName = new List<string>();
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // Throws if the file is missing. The file must also have a users root, otherwise
            // SelectSingleNode returns null and reading its children fails.
            xmlDoc.Load("../../App_Data/Users.xml");
            //得到根节点
            System.Xml.XmlNode xn = xmlDoc.SelectSingleNode("users");
            //得到根节点的所有子节点
            System.Xml.XmlNodeList xnl = xn.ChildNodes;
            foreach (System.Xml.XmlNode xn1 in xnl)
            {
                // Each child node is cast to an element, so a comment or any other non-element
                // node under users throws InvalidCastException.
                System.Xml.XmlElement xe = (System.Xml.XmlElement)xn1;
                userName.Add(xe.GetAttribute("username"));
            }
            return userName;
        }
        //写入
        public static void Write(string name)
        {
            // FileMode.Append creates Users.dat when it is absent and writes at its end, so each
            // call adds one line and duplicate names are kept.
            System.IO.FileStream fs = new System.IO.FileStream("Users.dat", System.IO.FileMode.Append);
            // The StreamWriter's default UTF-8 encoding matches the UTF8 reader that Read opens.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
            sw.WriteLine(name);
            sw.Flush();
            sw.Close();
            fs.Close();
        }
        //读取
        public static List<string> Read()
        {
            List<string> ls = new List<string>();
            // Before the first Write there is no Users.dat yet: no names.
            if (!System.IO.File.Exists("Users.dat"))
                return ls;
            System.IO.StreamReader sr = new System.IO.StreamReader("Users.dat", Encoding.UTF8);
            string line;
            // Returns one name per line, in the order they were written, duplicates included.
            while ((line = sr.ReadLine()) != null)
            {
                ls.Add(line);
            }
            sr.Close();
            return ls;
        }
        /// <summary>
        /// 给文件目录添加完全控制权限
        /// </summary>
        /// <param name="dirPath"></param>
        public static void AddSecurityControll2Folder(string dirPath)
        {
            System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(dirPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.All);
            // ContainerInherit combined with ObjectInherit passes the rule down to subfolders and
            // files, and PropagationFlags.None keeps it on the folder itself as well.
            InheritanceFlags iFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            // Full control goes to the account that runs the program, not to every local account.
            FileSystemAccessRule userFileSystemAccessRule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, iFlags, PropagationFlags.None, AccessControlType.Allow);
            bool isModified = false;
            // AccessControlModification.Add merges the rule into the existing entries instead of
            // replacing them.
            dSecurity.ModifyAccessRule(AccessControlModification.Add, userFileSystemAccessRule, out isModified);
            // The change reaches the disk only through this write-back, and the caller needs
            // permission to change the folder's access control.
            dInfo.SetAccessControl(dSecurity);
        }

        /// <summary>
        /// Makes sure imglist under the base directory exists and is empty: a missing folder is
        /// created, and an existing folder is kept but loses every file and subfolder.
        /// </summary>
        public static void DeleteImage()
        {
            // Any exception ends the pass and is discarded, so entries after one that cannot be
            // deleted remain and the caller is not told.
            try
            {
                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "imglist\\"))
                {
                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "imglist\\");
                }
                else {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "imglist\\");
                    System.IO.FileSystemInfo[] fis = di.GetFileSystemInfos();//得到所有的文件和文件夹
                    foreach (System.IO.FileSystemInfo fi in fis)
                    {
                        //判断是否文件夹
                        if (fi is System.IO.DirectoryInfo)
                        {
                            System.IO.DirectoryInfo subdir = new System.IO.DirectoryInfo(fi.FullName);
                            // Delete(true) removes the subfolder together with everything inside
                            // it.
                            subdir.Delete(true);//删除子文件夹 
                        }
                        else
                        {
                            System.IO.File.Delete(fi.FullName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Clears the Logoico folder under the base directory the same way DeleteImage clears
        /// imglist, creating the folder if it is absent and discarding errors in the same way.
        /// </summary>
        public static void DeleteIco()
        {
            try
            {
                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Logoico\\"))
                {
                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Logoico\\");
                }
                else
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Logoico\\");
                    System.IO.FileSystemInfo[] fis = di.GetFileSystemInfos();//得到所有的文件和文件夹
                    foreach (System.IO.FileSystemInfo fi in fis)
                    {
                        //判断是否文件夹
                        if (fi is System.IO.DirectoryInfo)
                        {
                            System.IO.DirectoryInfo subdir = new System.IO.DirectoryInfo(fi.FullName);
                            subdir.Delete(true);//删除子文件夹 
                        }
                        else
                        {
                            System.IO.File.Delete(fi.FullName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Empties srcPath but keeps the folder itself; a path that does not exist is left alone.
        /// </summary>
        public static void DelectDir(string srcPath)
        {
            try
            {
                if (System.IO.Directory.Exists(srcPath))
                {
                    System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(srcPath);
                    System.IO.FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                    foreach (System.IO.FileSystemInfo i in fileinfo)
                    {
                        //判断是否文件夹
                        if (i is System.IO.DirectoryInfo)
                        {
                            System.IO.DirectoryInfo subdir = new System.IO.DirectoryInfo(i.FullName);
                            subdir.Delete(true);//删除子文件夹 
                        }
                        else
                        {
                            System.IO.File.Delete(i.FullName);//删除指定文件
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrows with the original stack, so unlike DeleteImage the caller sees the
                // failure; entries already deleted before it stay deleted.
                throw;
            }
        }
        /// <summary>
        /// 指定文件或文件夹的完全限定路径 
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteFile(string path)
        {
            // Removes the path itself, whereas DelectDir keeps the folder; a path that does not
            // exist is ignored.
            if (System.IO.Directory.Exists(path) || System.IO.File.Exists(path))//判断文件或文件夹是否存在
            {
                System.IO.FileAttributes attr = System.IO.File.GetAttributes(path);
                // The Directory attribute bit picks the branch: a folder is deleted recursively,
                // and anything else is deleted as a single file.
                if ((attr & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                {
                    System.IO.Directory.Delete(path, true);//删除文件夹及其子文件夹、子文件
                }
                else
                {
                    System.IO.File.Delete(path);//删除文件
                }
            }
        }
    }
}
