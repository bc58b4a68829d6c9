using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class XmlRW
{
    private string configPath;

    public XmlRW()
    {
        this.configPath = Application.StartupPath + @"\X_config.xml";
    }

    // Passwords are kept encrypted for the current Windows user; one saved in plain text before that still reads.
    private static string Protect(string password)
    {
        return System.Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
    }

    private static string Unprotect(string stored)
    {
        try
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(System.Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser));
        }
        catch
        {
            return stored;
        }
    }

    public void DeleteNode(string FileName, string UserName)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlNodeList list = xmlDocument.SelectNodes("//UserName");
        if (list != null)
        {
            foreach (XmlNode node in list)
            {
                if (node.InnerXml == UserName)
                {
                    node.ParentNode.ParentNode.RemoveChild(node.ParentNode);
                }
            }
        }
        xmlDocument.Save(FileName);
    }

    public bool UpdateUserPassword(string FileName, string UserName, string UserPassword)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        bool flag = false;
        XmlNodeList list = xmlDocument.SelectNodes("//User");
        if (list != null)
        {
            foreach (XmlNode node in list)
            {
                if (node.SelectSingleNode("UserName").InnerText == UserName)
                {
                    node.SelectSingleNode("UserPwd").InnerText = Protect(UserPassword);
                    flag = true;
                }
            }
        }
        xmlDocument.Save(FileName);
        return flag;
    }

    public bool ChangeUserPassword(string FileName, string UserName, string UserPassword)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        bool flag = false;
        XmlNodeList list = xmlDocument.SelectNodes("//User");
        if (list != null)
        {
            foreach (XmlNode node in list)
            {
                if (node.SelectSingleNode("UserName").InnerText == UserName)
                {
                    node.SelectSingleNode("UserPwd").InnerText = Protect(UserPassword);
                    flag = true;
                }
            }
        }
        xmlDocument.Save(FileName);
        return flag;
    }

    public string ReadUsers(string FileName)
    {
        string str = "";
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlNodeList nodeList = xmlDocument.SelectNodes("//User");
        if (nodeList != null)
        {
            foreach (XmlNode node in nodeList)
            {
                str = str + node.SelectSingleNode("UserName").InnerText + "|" + Unprotect(node.SelectSingleNode("UserPwd").InnerText) + "|,";
            }
        }
        return str;
    }

    public string ReadUpdateInfo(string FileName)
    {
        string str = "";
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlNode update = xmlDocument.SelectSingleNode("Update");
        foreach (XmlNode entry in update)
        {
            foreach (XmlNode field in entry)
            {
                if (field.Name == "Verson")
                {
                    str = field.InnerText;
                }
                if (field.Name == "DownLoad")
                {
                    str = str + "|" + field.InnerText;
                }
            }
        }
        return str;
    }
    public string ReadPasswords(string FileName, string UserName)
    {
        string str = "";
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlNodeList nodeList = xmlDocument.SelectNodes("//User");
        if (nodeList != null)
        {
            foreach (XmlNode node in nodeList)
            {
                if (UserName == node.SelectSingleNode("UserName").InnerText)
                {
                    str = str + Unprotect(node.SelectSingleNode("UserPwd").InnerText) + "|" ;
                }
                
            }
        }
        return str;
    }
    public string ReadUserSettings(string FileName , string UserName)
    {
        string str = "";
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlNodeList nodeList = xmlDocument.SelectNodes("//User");
        if (nodeList != null)
        {
            foreach (XmlNode node in nodeList)
            {
                if (node.SelectSingleNode("UserName").InnerText == UserName)
                {
                    try
                    {
                        str = node.SelectSingleNode("w1").InnerText + "|" +
                       node.SelectSingleNode("w2").InnerText + "|" +
                       node.SelectSingleNode("w3").InnerText + "|" +
                       node.SelectSingleNode("w4").InnerText + "|" +
                       node.SelectSingleNode("w5").InnerText + "|" +
                       node.SelectSingleNode("shouhuo").InnerText + "|" +
                       node.SelectSingleNode("saomiao").InnerText + "|" +
                       node.SelectSingleNode("chushou").InnerText + "|" +
                       node.SelectSingleNode("goumai").InnerText + "|" +
                       node.SelectSingleNode("yaoqing").InnerText + "|" +
                       node.SelectSingleNode("zhengzhan").InnerText + "|" +
                       node.SelectSingleNode("jhui").InnerText + "|" +
                       node.SelectSingleNode("jlv").InnerText + "|" +
                       node.SelectSingleNode("jlan").InnerText + "|" +
                       node.SelectSingleNode("jzi").InnerText + "|" +
                       node.SelectSingleNode("jcheng").InnerText + "|" +
                       node.SelectSingleNode("ghui").InnerText + "|" +
                       node.SelectSingleNode("glv").InnerText + "|" +
                       node.SelectSingleNode("glan").InnerText + "|" +
                       node.SelectSingleNode("gzi").InnerText + "|" +
                       node.SelectSingleNode("gcheng").InnerText + "|" +
                       node.SelectSingleNode("bu").InnerText + "|" +
                       node.SelectSingleNode("gong").InnerText + "|" +
                       node.SelectSingleNode("qi").InnerText + "|" +
                       node.SelectSingleNode("che").InnerText + "|" +
                       node.SelectSingleNode("shi").InnerText + "|" +
                       node.SelectSingleNode("jineng").InnerText + "|" +
                       node.SelectSingleNode("zhuangbei").InnerText + "|" +
                       node.SelectSingleNode("baoshi").InnerText + "|" +
                       node.SelectSingleNode("shengwang").InnerText + "|" +
                       node.SelectSingleNode("daoju").InnerText + "|" +
                       node.SelectSingleNode("lueduo").InnerText + "|" +
                       node.SelectSingleNode("zhui").InnerText + "|" +
                       node.SelectSingleNode("fang").InnerText + "|" +
                       node.SelectSingleNode("heng").InnerText + "|" +
                       node.SelectSingleNode("xuan").InnerText + "|" +
                       node.SelectSingleNode("he").InnerText + "|" +
                       node.SelectSingleNode("an").InnerText + "|" +
                       node.SelectSingleNode("yan").InnerText + "|" +
                       node.SelectSingleNode("gou").InnerText + "|" +
                       node.SelectSingleNode("feng").InnerText + "|" +
                       node.SelectSingleNode("yu").InnerText + "|" +
                       node.SelectSingleNode("bi").InnerText + "|" +
                       node.SelectSingleNode("bo").InnerText + "|" +
                       node.SelectSingleNode("dan").InnerText + "|" +
                       node.SelectSingleNode("hang").InnerText + "|" +
                       node.SelectSingleNode("quan").InnerText + "|" +
                       node.SelectSingleNode("buylv").InnerText + "|" +
                       node.SelectSingleNode("shaoji").InnerText + "|" +
                       node.SelectSingleNode("islueduo").InnerText + "|" +
                       node.SelectSingleNode("ziyuan").InnerText + "|" +
                       node.SelectSingleNode("jumin").InnerText + "|" +
                       node.SelectSingleNode("zhaorou").InnerText + "|" +
                       node.SelectSingleNode("chengchiid").InnerText + "|" +
                       node.SelectSingleNode("lmbi").InnerText;
                    }
                    catch
                    {
                        File.Delete(configPath);
                    }

                    
                }
            }
        }
        return str;
    }

    public string WriteUpdateInfo(string FileName,string version,string download)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlNode update = xmlDocument.SelectSingleNode("Update");
        foreach (XmlNode entry in update)
        {
            foreach (XmlNode field in entry)
            {
                if (field.Name == "Verson")
                {
                    field.InnerText = version;
                }
                if (field.Name == "DownLoad")
                {
                    field.InnerText = download;
                }
            }
        }
        xmlDocument.Save(FileName);
        return "";
    }

    public void WriteXML(string FileName, string UserName, string UserPassword)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(FileName);
        XmlElement nameElement = xmlDocument.CreateElement("UserName");
        XmlNode nameText = xmlDocument.CreateTextNode(UserName);
        XmlElement passwordElement = xmlDocument.CreateElement("UserPwd");
        XmlNode passwordText = xmlDocument.CreateTextNode(Protect(UserPassword));
        XmlNode user = xmlDocument.CreateNode("element", "User", "");
        user.AppendChild(nameElement);
        user.LastChild.AppendChild(nameText);
        user.AppendChild(passwordElement);
        user.LastChild.AppendChild(passwordText);
        xmlDocument.DocumentElement.AppendChild(user);
        xmlDocument.Save(FileName);
    }
}
