/*
 * Keeps a list of protocol settings in an XML file at the relative path db\config.xml, resolved
 * against the current directory. WriteXmlFile rebuilds the file from scratch as an InfoRoot
 * element holding a confVersion header and nine built-in protocol entries; the read, count, delete
 * and add methods each reload it from disk, so the file is the only shared state. ConfInfo getters
 * fill each protocol's named child elements on write, and ConfInfo setters receive the parsed
 * values on read. The file operations catch their own exceptions and report them on the console or
 * through a return value.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using FirmwareUpgrade;
using System.Data.SqlTypes;


namespace FirmwareUpgrade
{
    public class XmlReadWriteUtils
    {
        public XmlReadWriteUtils()
        {
        }

        // 定义一个方法将ConfInfo对象添加为XML元素
        private static void addXmlDocumentItem(XmlDocument xmlDoc, XmlElement root, ConfInfo stConfInfo)
        {
            // 创建protocol元素
            XmlElement protocolElement = xmlDoc.CreateElement("protocol");
            // Appending the empty protocol element first is harmless: the children below are added
            // to that same node, which is already in the tree.
            root.AppendChild(protocolElement);

            // 创建proNo元素，并设置其文本内容
            XmlElement proNoElement = xmlDoc.CreateElement("proNo");
            // The child tag names written here must match the names ReadXmlFile passes to
            // SelectSingleNode, and every numeric value must stay an integer string because the
            // reader feeds each one to int.Parse; a missing or renamed tag makes ReadXmlFile stop
            // at that protocol and skip the rest.
            proNoElement.InnerText = stConfInfo.getProtocolNumFunction().ToString();
            protocolElement.AppendChild(proNoElement);

            // 创建proName元素，并设置其文本内容
            XmlElement proNameElement = xmlDoc.CreateElement("proName");
            proNameElement.InnerText = stConfInfo.getProtocolNameFunction();
            protocolElement.AppendChild(proNameElement);

            // 创建proDesc元素，并设置其文本内容
            XmlElement proDescElement = xmlDoc.CreateElement("proDesc");
            proDescElement.InnerText = stConfInfo.getProtocolDescFunction().ToString();
            protocolElement.AppendChild(proDescElement);

            // 创建liftAddress元素，并设置其文本内容
            XmlElement liftAddressElement = xmlDoc.CreateElement("liftAddress");
            liftAddressElement.InnerText = stConfInfo.getLiftAddressFunction().ToString();
            protocolElement.AppendChild(liftAddressElement);

            // 创建doubleDoor元素，并设置其文本内容
            XmlElement doubleDoorElement = xmlDoc.CreateElement("doubleDoor");
            doubleDoorElement.InnerText = stConfInfo.getDoubleDoorFunction().ToString();
            protocolElement.AppendChild(doubleDoorElement);

            // 创建differAptCallDifferApt元素，并设置其文本内容
            XmlElement differAptCallDifferAptElement = xmlDoc.CreateElement("differAptCallDifferApt");
            differAptCallDifferAptElement.InnerText = stConfInfo.getDifferAptFunction().ToString();
            protocolElement.AppendChild(differAptCallDifferAptElement);

            // 创建VirtualApt元素，并设置其文本内容
            XmlElement virtualAptElement = xmlDoc.CreateElement("VirtualApt");
            virtualAptElement.InnerText = stConfInfo.getVirtualAptFunction().ToString();
            protocolElement.AppendChild(virtualAptElement);

            // 创建third-partyCommAddr元素，并设置其文本内容
            XmlElement thirdPartyCommAddrElement = xmlDoc.CreateElement("third-partyCommAddr");
            // The hyphen in third-partyCommAddr is legal in an XML element name, but the same
            // spelling has to be kept in ReadXmlFile and addNewProtocolToXml.
            thirdPartyCommAddrElement.InnerText = stConfInfo.getThirdPartyAddrFunction().ToString();
            protocolElement.AppendChild(thirdPartyCommAddrElement);

            // 创建publicFloor元素，并设置其文本内容
            XmlElement publicFloorElement = xmlDoc.CreateElement("publicFloor");
            // The nine entries built in WriteXmlFile never call setPublicFloorSettingsFunction, so
            // this element carries whatever value a fresh ConfInfo returns.
            publicFloorElement.InnerText = stConfInfo.getPublicFloorSettingsFunction().ToString();
            protocolElement.AppendChild(publicFloorElement);

        }

        public static void WriteXmlFile()
        {
            // Any failure here, including a missing db directory when saving, is only printed; the
            // caller gets no sign that the file was not written.
            try
            {
                // 创建XmlDocument对象，用于构建XML文档结构
                XmlDocument xmlDoc = new XmlDocument();

                // 创建根元素
                XmlElement root = xmlDoc.CreateElement("InfoRoot");
                // InfoRoot is the document's single root; addNewProtocolToXml later locates it by
                // name to append further protocols.
                xmlDoc.AppendChild(root);

                //配置文件版本号
                // 创建confVersion元素
                XmlElement confVersionElement = xmlDoc.CreateElement("confVersion");
                // The confVersion header sits before the protocols; ReadConfXmlFileVer returns the
                // text of its version child.
                root.AppendChild(confVersionElement);
                XmlElement timerElement = xmlDoc.CreateElement("timer");
                timerElement.InnerText = "20230620";
                confVersionElement.AppendChild(timerElement);
                XmlElement authorElement = xmlDoc.CreateElement("author");
                authorElement.InnerText = "Sam.Lee";
                confVersionElement.AppendChild(authorElement);
                XmlElement versionElement = xmlDoc.CreateElement("version");
                versionElement.InnerText = "V0.1";
                confVersionElement.AppendChild(versionElement);

                //协议配置
                // 添加多个ConfInfo对象

                ConfInfo stConfInfo1 = new ConfInfo();
                // Entries are appended in proNo order 1 to 9, and the 0 and 1 values passed to the
                // setters are written out as the digits 0 and 1 by ToString.
                stConfInfo1.setProtocolNumFunction(1);
                stConfInfo1.setProtocolNameFunction("Calravia");
                stConfInfo1.setProtocolDescFunction("Calravia and Calberix");
                stConfInfo1.setLiftAddressFunction(0);
                stConfInfo1.setDoubleDoorFunction(0);
                stConfInfo1.setDifferAptFunction(1);
                stConfInfo1.setVirtualAptFunction(1);
                stConfInfo1.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo1);

                ConfInfo stConfInfo2 = new ConfInfo();
                stConfInfo2.setProtocolNumFunction(2);
                stConfInfo2.setProtocolNameFunction("Hitachi");
                stConfInfo2.setProtocolDescFunction("Hitachi 日立");
                stConfInfo2.setLiftAddressFunction(1);
                stConfInfo2.setDoubleDoorFunction(0);
                stConfInfo2.setDifferAptFunction(1);
                stConfInfo2.setVirtualAptFunction(1);
                stConfInfo2.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo2);
                
                ConfInfo stConfInfo3 = new ConfInfo();
                stConfInfo3.setProtocolNumFunction(3);
                stConfInfo3.setProtocolNameFunction("Mitsubishi");
                stConfInfo3.setProtocolDescFunction("Mitsubishi 三菱");
                stConfInfo3.setLiftAddressFunction(0);
                stConfInfo3.setDoubleDoorFunction(1);
                stConfInfo3.setDifferAptFunction(1);
                stConfInfo3.setVirtualAptFunction(0);
                stConfInfo3.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo3);
                
                ConfInfo stConfInfo4 = new ConfInfo();
                stConfInfo4.setProtocolNumFunction(4);
                stConfInfo4.setProtocolNameFunction("FUJITEC");
                stConfInfo4.setProtocolDescFunction("FUJITEC 富士");
                stConfInfo4.setLiftAddressFunction(0);
                stConfInfo4.setDoubleDoorFunction(1);
                stConfInfo4.setDifferAptFunction(1);
                stConfInfo4.setVirtualAptFunction(0);
                stConfInfo4.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo4);

                ConfInfo stConfInfo5 = new ConfInfo();
                stConfInfo5.setProtocolNumFunction(5);
                stConfInfo5.setProtocolNameFunction("TJ-SiteA");
                stConfInfo5.setProtocolDescFunction("TJ-SiteA 天津A项目");
                stConfInfo5.setLiftAddressFunction(0);
                stConfInfo5.setDoubleDoorFunction(0);
                stConfInfo5.setDifferAptFunction(1);
                stConfInfo5.setVirtualAptFunction(0);
                stConfInfo5.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo5);

                ConfInfo stConfInfo6 = new ConfInfo();
                stConfInfo6.setProtocolNumFunction(6);
                stConfInfo6.setProtocolNameFunction("WH-SiteB");
                stConfInfo6.setProtocolDescFunction("WH-SiteB 武汉B项目");
                stConfInfo6.setLiftAddressFunction(0);
                stConfInfo6.setDoubleDoorFunction(1);
                stConfInfo6.setDifferAptFunction(1);
                stConfInfo6.setVirtualAptFunction(0);
                stConfInfo6.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo6);

                ConfInfo stConfInfo7 = new ConfInfo();
                stConfInfo7.setProtocolNumFunction(7);
                stConfInfo7.setProtocolNameFunction("MN-Monarch");
                stConfInfo7.setProtocolDescFunction("MN-Monarch 蒙古国");
                stConfInfo7.setLiftAddressFunction(0);
                stConfInfo7.setDoubleDoorFunction(1);
                stConfInfo7.setDifferAptFunction(1);
                stConfInfo7.setVirtualAptFunction(0);
                stConfInfo7.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo7);

                ConfInfo stConfInfo8 = new ConfInfo();
                stConfInfo8.setProtocolNumFunction(8);
                stConfInfo8.setProtocolNameFunction("BJ-SiteC");
                stConfInfo8.setProtocolDescFunction("BJ-SiteC 北京C项目");
                stConfInfo8.setLiftAddressFunction(0);
                stConfInfo8.setDoubleDoorFunction(1);
                stConfInfo8.setDifferAptFunction(1);
                stConfInfo8.setVirtualAptFunction(0);
                stConfInfo8.setThirdPartyAddrFunction(0);
                addXmlDocumentItem(xmlDoc, root, stConfInfo8);

                ConfInfo stConfInfo9 = new ConfInfo();
                stConfInfo9.setProtocolNumFunction(9);
                stConfInfo9.setProtocolNameFunction("GiantKONE");
                stConfInfo9.setProtocolDescFunction("GiantKONE 巨人通力");
                stConfInfo9.setLiftAddressFunction(0);
                stConfInfo9.setDoubleDoorFunction(1);
                stConfInfo9.setDifferAptFunction(1);
                stConfInfo9.setVirtualAptFunction(0);
                stConfInfo9.setThirdPartyAddrFunction(1);
                addXmlDocumentItem(xmlDoc, root, stConfInfo9);


                // 保存XML文件
                xmlDoc.Save("db\\config.xml");

                Console.WriteLine("XML文件已成功写入！");
            }
            catch (Exception ex)
            {
                Console.WriteLine("写入XML文件时出现错误： " + ex.Message);
            }
        }

        /// <summary>
        /// Appends one ConfInfo per protocol element to the caller's list without clearing it
        /// first, so calling twice on the same list doubles the entries. If a protocol lacks a
        /// child tag (SelectSingleNode returns null) or holds non-numeric text (int.Parse throws),
        /// the loop stops there: entries parsed before it stay in the list and later ones are
        /// skipped.
        /// </summary>
        public static void ReadXmlFile(List<ConfInfo> protocolList)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load("db\\config.xml");
                // GetElementsByTagName matches protocol elements at any depth, in document order,
                // so the list order follows the file.
                XmlNodeList protocolList_nums = xmlDoc.GetElementsByTagName("protocol");

                foreach (XmlNode protocol in protocolList_nums)
                {
                    string proNo = protocol.SelectSingleNode("proNo").InnerText;
                    string proName = protocol.SelectSingleNode("proName").InnerText;
                    string proDesc = protocol.SelectSingleNode("proDesc").InnerText;

                    ConfInfo stConfInfo = new ConfInfo();
                    stConfInfo.setProtocolNumFunction(int.Parse(proNo));
                    stConfInfo.setProtocolNameFunction(proName);
                    stConfInfo.setProtocolDescFunction(proDesc);

                    string liftAddress = protocol.SelectSingleNode("liftAddress").InnerText;
                    stConfInfo.setLiftAddressFunction(int.Parse(liftAddress));
                    string doubleDoor = protocol.SelectSingleNode("doubleDoor").InnerText;
                    stConfInfo.setDoubleDoorFunction(int.Parse(doubleDoor));
                    string differAptCallDifferApt = protocol.SelectSingleNode("differAptCallDifferApt").InnerText;
                    stConfInfo.setDifferAptFunction(int.Parse(differAptCallDifferApt));
                    string VirtualApt = protocol.SelectSingleNode("VirtualApt").InnerText;
                    stConfInfo.setVirtualAptFunction(int.Parse(VirtualApt));
                    string thirdPartyCommAddr = protocol.SelectSingleNode("third-partyCommAddr").InnerText;
                    stConfInfo.setThirdPartyAddrFunction(int.Parse(thirdPartyCommAddr));
                    string publicFloorSettings = protocol.SelectSingleNode("publicFloor").InnerText;
                    stConfInfo.setPublicFloorSettingsFunction(int.Parse(publicFloorSettings));

                    // The object is added only after all nine fields have parsed, so a half-filled
                    // ConfInfo never reaches the list.
                    protocolList.Add(stConfInfo);
                    Console.WriteLine("序号: " + stConfInfo.getProtocolNumFunction().ToString() + "; 协议名: " + stConfInfo.getProtocolNameFunction());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("读取XML文件时出现错误： " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the version text from the given file, an empty string when no confVersion
        /// element exists, or a prefixed error message when loading fails, so callers receive a
        /// string in every case and must inspect its content to tell them apart.
        /// </summary>
        public static string ReadConfXmlFileVer(string confPath)
        {
            string version = "";

            // The catches run from specific to general: FileNotFoundException must precede
            // IOException, which it derives from, because C# rejects a catch clause already
            // covered by an earlier one; a missing directory raises DirectoryNotFoundException and
            // falls to the IOException branch.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(confPath);
                XmlNodeList confVersionList = xmlDoc.GetElementsByTagName("confVersion");

                // With several confVersion elements the loop keeps overwriting version, so the
                // last one in document order wins; a confVersion without a version child throws
                // NullReferenceException and lands in the final catch.
                foreach (XmlNode confVersion in confVersionList)
                {
                    version = confVersion.SelectSingleNode("version").InnerText;
                }
            }
            catch (System.Xml.XmlException e)
            {
                // 处理XML文档格式错误异常  
                version = "XML文档格式错误：" + e.Message;
            }
            catch (System.IO.FileNotFoundException e)
            {
                // 处理文件未找到异常  
                version = "XML文件未找到：" + e.Message;
            }
            catch (System.IO.IOException e)
            {
                // 处理其他IO异常  
                version = "IO错误发生：" + e.Message;
            }
            catch (Exception ex)
            {
                // 捕获其他未知异常并处理  
                version = "读取XML文件时出现错误：" + ex.Message;
            }
            Console.WriteLine("version:" + version);
            return version;
        }

        // 删除指定ID节点的协议，参数为需要删除的项目的索引号
        public static int DelCurrProItem(int iIndex)
        {
            // Returns 1 when the file was loaded and saved, even if no proNo equals iIndex, and 0
            // when any step throws. For example, with proNo values 1 to 9, iIndex 3 removes the
            // third entry and returns 1; iIndex 42 removes nothing, rewrites the file unchanged
            // and still returns 1.
            int iRes = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load("db\\config.xml");
                XmlNodeList protocolList_nums = xmlDoc.GetElementsByTagName("protocol");

                foreach (XmlNode protocol in protocolList_nums)
                {
                    string proNo = protocol.SelectSingleNode("proNo").InnerText;
                    // iIndex is compared with the proNo value, not with the element's position;
                    // int.Parse throws on non-numeric text, which ends the method with 0 and no
                    // save.
                    if (int.Parse(proNo) == iIndex)
                    {
                        // Only the first match is removed; when addNewProtocolToXml has stored
                        // duplicate proNo values, later duplicates stay in the file.
                        protocol.ParentNode.RemoveChild(protocol);
                        Console.WriteLine("删除" + iIndex.ToString() + "号协议成功。");
                        // Leaving the loop right after the removal avoids further enumeration of
                        // the live node list that RemoveChild has just changed.
                        break;
                    }
                }
                // Saving happens only after the loop finishes, so a parse failure before this
                // point leaves the file on disk unchanged.
                xmlDoc.Save("db\\config.xml");
                iRes = 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine("DelCurrProItem read XML file Error： " + ex.Message);
            }

            return iRes;
        }

        public static int getCurrProCount()
        {
            // Stays 0 when the file cannot be loaded, so a count of 0 may mean either an empty
            // list or a read failure. With the nine entries from WriteXmlFile the loop prints
            // running totals 1 through 9 and returns 9.
            int iNum = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load("db\\config.xml");
                XmlNodeList protocolList_nums = xmlDoc.GetElementsByTagName("protocol");

                foreach (XmlNode protocol in protocolList_nums)
                {
                    iNum++;
                    Console.WriteLine("累计协议数量: " + iNum.ToString());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("读取XML协议文件出现错误： " + ex.Message);
            }

            return iNum;
        }

        /// <summary>
        /// Appends one protocol built from protocolInfo to the existing file and saves it. No check
        /// is made against existing proNo values, so a duplicate number is accepted; DelCurrProItem
        /// later removes only the first of them.
        /// </summary>
        public static void addNewProtocolToXml(ConfInfo protocolInfo)
        {

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load("db\\config.xml"); // 读取XML协议文件

                // The // path finds InfoRoot at any depth; if the file has none, root is null and
                // AppendChild below throws, which the catch reports without saving.
                XmlNode root = xmlDoc.SelectSingleNode("//InfoRoot");

                // 创建新的协议节点
                XmlNode newProtocol = xmlDoc.CreateElement("protocol");

                // Children are created in the same order and with the same tag names as
                // addXmlDocumentItem, so entries added here read back the same way through
                // ReadXmlFile.
                XmlNode proNo = xmlDoc.CreateElement("proNo");
                proNo.InnerText = protocolInfo.getProtocolNumFunction().ToString();
                newProtocol.AppendChild(proNo);

                XmlNode proName = xmlDoc.CreateElement("proName");
                proName.InnerText = protocolInfo.getProtocolNameFunction();
                newProtocol.AppendChild(proName);

                XmlNode proDesc = xmlDoc.CreateElement("proDesc");
                proDesc.InnerText = protocolInfo.getProtocolDescFunction();
                newProtocol.AppendChild(proDesc);

                XmlNode liftAddress = xmlDoc.CreateElement("liftAddress");
                liftAddress.InnerText = protocolInfo.getLiftAddressFunction().ToString();
                newProtocol.AppendChild(liftAddress);

                XmlNode doubleDoor = xmlDoc.CreateElement("doubleDoor");
                doubleDoor.InnerText = protocolInfo.getDoubleDoorFunction().ToString();
                newProtocol.AppendChild(doubleDoor);

                XmlNode differAptCallDifferApt = xmlDoc.CreateElement("differAptCallDifferApt");
                differAptCallDifferApt.InnerText = protocolInfo.getDifferAptFunction().ToString();
                newProtocol.AppendChild(differAptCallDifferApt);

                XmlNode virtualApt = xmlDoc.CreateElement("VirtualApt");
                virtualApt.InnerText = protocolInfo.getVirtualAptFunction().ToString();
                newProtocol.AppendChild(virtualApt);

                XmlNode thirdPartyCommAddr = xmlDoc.CreateElement("third-partyCommAddr");
                thirdPartyCommAddr.InnerText = protocolInfo.getThirdPartyAddrFunction().ToString();
                newProtocol.AppendChild(thirdPartyCommAddr);

                XmlNode publicFloor = xmlDoc.CreateElement("publicFloor");
                publicFloor.InnerText = protocolInfo.getPublicFloorSettingsFunction().ToString();
                newProtocol.AppendChild(publicFloor);

                // 将新节点添加到根节点下
                root.AppendChild(newProtocol);

                // 保存XML文件
                xmlDoc.Save("db\\config.xml");

                Console.WriteLine("新协议已成功添加。");
            }
            catch (Exception ex)
            {
                Console.WriteLine("添加新协议时写入出现错误： " + ex.Message);
            }
        }
    }
}
