/*
 * Static helpers shared by the map viewer. They convert between decimal degrees and
 * degrees-minutes-seconds, run a wrap-around text search over a CustomScrollTree's WinForms
 * TreeView, cascade check-box state through tree nodes, and copy directories recursively. They
 * also persist a GoogleSequence and a move-event interval as XML in the Console\GoogleMap folder
 * under the DB path. The search uses shared static state: FindMatchingText records the selected
 * node's FullPath in m_strFullPath, and the up and down walks stop when they reach that path
 * again, so every search has to start through FindMatchingText. The XML loaders return default
 * objects when the folder or file is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using CommonCustomControlLib;
using CommonLib;
using System.Xml;
using XmlLib;

namespace DllGoogleMapViewerMan
{
    public class GoogleMapCommonLib
    {
        /// <summary>
        /// Integer codes 0 to 4 for name change, route edit, edit finished, edit cancelled and
        /// delete; they are plain readonly fields, not an enum.
        /// </summary>
        public static readonly int m_nNameModify = 0;
        public static readonly int m_nRouteModify = 1;
        public static readonly int m_nRouteModifyFinished = 2;
        public static readonly int m_nRouteModifyCancel = 3;
        public static readonly int m_nRouteDelete = 4;

        /// <summary>
        /// Holds a coordinate as a hemisphere plus whole degrees, whole minutes and seconds, for
        /// both latitude and longitude. The parameterless constructor leaves both hemispheres
        /// UNKNOWN and every part 0.
        /// </summary>
        public class GoogleDMS
        {
            public enum GOOGLE_LAT
            {
                UNKNOWN = 0,
                NORTH,
                SOUTH,
            }
            public enum GOOGLE_LON
            {
                UNKNOWN = 0,
                EAST,
                WEST,
            }

            public GOOGLE_LAT m_lat;
            public GOOGLE_LON m_lon;

            public int m_nlatD;
            public int m_nlatM;
            public double m_dlatS;

            public int m_nlonD;
            public int m_nlonM;
            public double m_dlonS;

            public GoogleDMS() { }
            public GoogleDMS(GOOGLE_LAT lat, int latD, int latM, double latS, GOOGLE_LON lon, int lonD, int lonM, double lonS)
            {
                this.m_lat = lat;
                this.m_nlatD = latD;
                this.m_nlatM = latM;
                this.m_dlatS = latS;

                this.m_lon = lon;
                this.m_nlonD = lonD;
                this.m_nlonM = lonM;
                this.m_dlonS = lonS;
            }
        }

        /// <summary>
        /// Splits decimal degrees into DMS. Negative input sets SOUTH or WEST and is made positive,
        /// so every part is non-negative. Seconds are formatted to one decimal, parsed back and
        /// rounded to a whole number; carries then move 60 seconds into a minute and 60 minutes
        /// into a degree. Example: 10.9999 gives minutes 59 and seconds 59.64, formatted as 59.6
        /// and rounded to 60. That carries to 0 seconds and 60 minutes, then to 11 degrees 0
        /// minutes. Any exception yields false and an UNKNOWN, all-zero result.
        /// </summary>
        public static bool ConvertDDDToDMS(double dLat, double dLon, out GoogleDMS result)
        {
            try
            {
                GoogleDMS.GOOGLE_LAT lat = GoogleDMS.GOOGLE_LAT.UNKNOWN;
                // Zero counts as NORTH; only strictly negative latitudes are SOUTH.
                if (dLat < 0)
                {
                    lat = GoogleDMS.GOOGLE_LAT.SOUTH;
                    dLat = dLat * -1;
                }
                else
                {
                    lat = GoogleDMS.GOOGLE_LAT.NORTH;
                }

                double dbTemp = 0;
                double d = Math.Truncate(dLat);

                dbTemp = (dLat - d) * 60;
                double m = Math.Truncate((dLat - d) * 60);

                string strTemp = string.Format("{0:f1}", (dbTemp - m) * 60);
                double s = Math.Round(double.Parse(strTemp));
                if (s >= 60) { s -= 60; m += 1; }
                if (m >= 60) { m -= 60; d += 1; }

                GoogleDMS.GOOGLE_LON lon = GoogleDMS.GOOGLE_LON.UNKNOWN;
                // Zero counts as EAST; only strictly negative longitudes are WEST.
                if (dLon < 0)
                {
                    lon = GoogleDMS.GOOGLE_LON.WEST;
                    dLon = dLon * -1;
                }
                else
                {
                    lon = GoogleDMS.GOOGLE_LON.EAST;
                }
                
                double d2 = Math.Truncate(dLon);

                dbTemp = (dLon - d2) * 60;
                double m2 = Math.Truncate((dLon - d2) * 60);

                strTemp = string.Format("{0:f1}", (dbTemp - m2) * 60);
                double s2 = Math.Round(double.Parse(strTemp));
                if (s2 >= 60) { s2 -= 60; m2 += 1; }
                if (m2 >= 60) { m2 -= 60; d2 += 1; }

                result = new GoogleDMS(lat, (int)d, (int)m, s, lon, (int)d2, (int)m2, s2);
                return true;
            }
            catch (Exception)
            {
                result = new GoogleDMS();
                return false;
            }
        }

        /// <summary>
        /// Rebuilds decimal degrees as degrees + (minutes + seconds/60)/60, negated for SOUTH or
        /// WEST, then rounds to six decimals and round-trips the value through text. Example: 37
        /// degrees 30 minutes 36 seconds NORTH gives 36/60 = 0.6, then (30 + 0.6)/60 = 0.51, so
        /// 37.51. UNKNOWN hemispheres are treated as positive. On any exception both outputs are 0
        /// and the method returns false.
        /// </summary>
        public static bool ConvertDMSToDDD(GoogleDMS input, out double dLat, out double dLon)
        {
            try
            {
                double lat = 0;
                lat = input.m_dlatS / 60;
                lat = (input.m_nlatM + lat) / 60;
                lat = input.m_nlatD + lat;

                if (input.m_lat == GoogleDMS.GOOGLE_LAT.SOUTH)
                {
                    lat = lat * -1;
                }

                string strTemp = string.Format("{0:f6}", Math.Round(lat, 6));
                dLat = double.Parse(strTemp);

                double lon = 0;
                lon = input.m_dlonS / 60;
                lon = (input.m_nlonM + lon) / 60;
                lon = input.m_nlonD + lon;

                if (input.m_lon == GoogleDMS.GOOGLE_LON.WEST)
                {
                    lon = lon * -1;
                }

                strTemp = string.Format("{0:f6}", Math.Round(lon, 6));
                dLon = double.Parse(strTemp);
                return true;

            }
            catch (Exception)
            {
                dLat = 0;
                dLon = 0;
                return false;
            }
        }

        /// <summary>
        /// Full path of the node that was selected when the current search began; the walks compare
        /// against it to know they have gone all the way round.
        /// </summary>
        private static string m_strFullPath = "";

        /// <summary>
        /// Searches from the node after the current selection (IsDown) or the node before it, and
        /// the walk stops when it comes back to the starting node. A match selects that node and
        /// returns true; otherwise the result is false. IsConsiderCap true makes the substring test
        /// case-sensitive. The tree needs a selected node, because its FullPath is read first.
        /// </summary>
        public static bool FindMatchingText(bool IsDown, string strText, bool IsConsiderCap, CustomScrollTree ScrollTree)
        {
            m_strFullPath = ScrollTree.treeView.SelectedNode.FullPath;

            bool bFind = false;
            if (IsDown)
            {
                bFind = FindDownText(strText, IsConsiderCap, ScrollTree, GetNextTreeNode(ScrollTree, ScrollTree.treeView.SelectedNode));
            }
            else
            {
                bFind = FindUpText(strText, IsConsiderCap, ScrollTree, GetPrevTreeNode(ScrollTree, ScrollTree.treeView.SelectedNode));
            }

            return bFind;
        }

        /// <summary>
        /// Returns the node above CurrentNode in display order: the deepest last descendant of the
        /// previous sibling, otherwise the parent. From the first root it wraps to the deepest last
        /// node of the last root.
        /// </summary>
        private static TreeNode GetPrevTreeNode(CustomScrollTree ScrollTree, TreeNode CurrentNode)
        {
            if (CurrentNode.PrevNode != null)
            {
                if (CurrentNode.PrevNode.Nodes.Count == 0)
                {
                    return CurrentNode.PrevNode;
                }
                else
                {
                    return GetLastNode(CurrentNode.PrevNode);
                }
            }
            else
            {
                if (CurrentNode.Parent != null)
                {
                    return CurrentNode.Parent;
                }
                else
                {
                    return GetLastNode(ScrollTree.treeView.Nodes[ScrollTree.treeView.Nodes.Count - 1]);
                }
            }
        }

        /// <summary>
        /// Follows LastNode down until it reaches a node with no children, giving the bottom-most
        /// node of that subtree.
        /// </summary>
        private static TreeNode GetLastNode(TreeNode CurrentNode)
        {
            if (CurrentNode.LastNode != null)
            {
                return GetLastNode(CurrentNode.LastNode);
            }
            else
            {
                return CurrentNode;
            }
        }

        /// <summary>
        /// Returns the node below CurrentNode in display order: the first child, otherwise the next
        /// sibling, otherwise the next sibling of the nearest ancestor that has one. Past the last
        /// node it wraps to the first root.
        /// </summary>
        private static TreeNode GetNextTreeNode(CustomScrollTree ScrollTree, TreeNode CurrentNode)
        {
            if (CurrentNode.Nodes.Count > 0)
            {
                return CurrentNode.Nodes[0];
            }
            else
            {
                if (CurrentNode.NextNode != null)
                {
                    return CurrentNode.NextNode;
                }
                else
                {
                    TreeNode ParentNode = GetParentNode(CurrentNode);
                    if (ParentNode == null)
                    {
                        return ScrollTree.treeView.Nodes[0];
                    }
                    else
                    {
                        return ParentNode;
                    }
                }
            }
        }

        /// <summary>
        /// Climbs the ancestors and returns the next sibling of the first ancestor that has one, or
        /// null if none does.
        /// </summary>
        private static TreeNode GetParentNode(TreeNode CurrentNode)
        {
            if (CurrentNode.Parent != null)
            {
                if (CurrentNode.Parent.NextNode != null)
                {
                    return CurrentNode.Parent.NextNode;
                }
                else
                {
                    return GetParentNode(CurrentNode.Parent);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Recursive upward walk. A node whose text contains strText is selected and ends the
        /// search. Reaching the start node, either as the current node or as the next step, returns
        /// false.
        /// </summary>
        private static bool FindUpText(string strText, bool IsConsiderCapital, CustomScrollTree ScrollTree, TreeNode currentNode)
        {
            if (currentNode == null)
            {
                return false;
            }

            bool bFind = false;
            if (IsEqual(currentNode.Text, strText, IsConsiderCapital))
            {
                ScrollTree.treeView.SelectedNode = currentNode;
                return true;
            }

            if (IsStartedNode(currentNode))
            {
                return false;
            }

            TreeNode node = currentNode;

            TreeNode PrevNode = GetPrevTreeNode(ScrollTree, node);
            if (IsStartedNode(PrevNode))
            {
                return false;
            }
            else
            {
                if (FindUpText(strText, IsConsiderCapital, ScrollTree, PrevNode))
                    bFind = true;
            }

            return bFind;
        }

        /// <summary>
        /// Compares by FullPath text against the path FindMatchingText stored in m_strFullPath.
        /// </summary>
        private static bool IsStartedNode(TreeNode currentNode)
        {
            if (currentNode.FullPath == m_strFullPath)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Downward counterpart of FindUpText, stepping with GetNextTreeNode, which wraps from the
        /// last node to the first root.
        /// </summary>
        private static bool FindDownText(string strText, bool IsConsiderCapital, CustomScrollTree ScrollTree, TreeNode currentNode)
        {
            if (currentNode == null)
            {
                return false;
            }

            bool bFind = false;
            if (IsEqual(currentNode.Text, strText, IsConsiderCapital))
            {
                ScrollTree.treeView.SelectedNode = currentNode;
                return true;
            }

            if (IsStartedNode(currentNode))
            {
                return false;
            }

            TreeNode NextNode = GetNextTreeNode(ScrollTree, currentNode);
            if (NextNode != null)
            {
                if (IsStartedNode(NextNode))
                {
                    return false;
                }
                else
                {
                    if (FindDownText(strText, IsConsiderCapital, ScrollTree, NextNode))
                        bFind = true;
                }
            }

            return bFind;
        }

        /// <summary>
        /// A substring test, not equality: true when rhs occurs anywhere in lhs, after lower-casing
        /// both when IsConsiderCap is false. Example: Camera01 and cam with IsConsiderCap false
        /// become camera01 and cam; IndexOf gives 0, so the result is true.
        /// </summary>
        private static bool IsEqual(string lhs, string rhs, bool IsConsiderCap)
        {
            if (!IsConsiderCap)
            {
                lhs = lhs.ToLower();
                rhs = rhs.ToLower();
            }

            if (lhs.IndexOf(rhs) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets Checked on every descendant, depth first, before setting it on the node itself.
        /// </summary>
        public static void ChildTreeNodeCheck(TreeNode node, bool Checked)
        {
            foreach (TreeNode cNode in node.Nodes)
            {
                ChildTreeNodeCheck(cNode, Checked);
            }

            node.Checked = Checked;
        }

        /// <summary>
        /// Applies the same depth-first check cascade, but also returns every node it set,
        /// descendants first and the given node last.
        /// </summary>
        public static List<TreeNode> ChildFavoriteTreeNodeCheck(TreeNode node, bool Checked)
        {
            List<TreeNode> totalNode = new List<TreeNode>();

            foreach (TreeNode cNode in node.Nodes)
            {
                totalNode.AddRange(ChildFavoriteTreeNodeCheck(cNode, Checked));
            }

            node.Checked = Checked;
            totalNode.Add(node);

            return totalNode;
        }

        /// <summary>
        /// Walks up from node, fixing each ancestor's check box. Under a parent named _LAYER_, the
        /// parent is checked when at least one child is checked and unchecked only when none is.
        /// Any other parent is checked only when every child is checked. Example: with three
        /// children and one checked, a _LAYER_ parent ends checked and any other parent ends
        /// unchecked. The recursion ends at a node with no parent.
        /// </summary>
        public static void ParentTreeNodeCheck(TreeNode node, bool Checked)
        {
            if (node.Parent == null)
            {
                return;
            }

            bool bResult = true;

            if (node.Parent.Name == "_LAYER_")
            {
                int nCount = 0;

                foreach (TreeNode cNode in node.Parent.Nodes)
                {
                    if (!cNode.Checked)
                    {
                        nCount++;
                    }
                }

                if (nCount == node.Parent.Nodes.Count)
                {
                    node.Parent.Checked = false;
                }
                else
                {
                    node.Parent.Checked = true;
                }
            }
            else
            {
                foreach (TreeNode cNode in node.Parent.Nodes)
                {
                    if (!cNode.Checked)
                    {
                        bResult = false;
                        break;
                    }
                }
                node.Parent.Checked = bResult;
            }

            ParentTreeNodeCheck(node.Parent, bResult);
        }

        /// <summary>
        /// Reads GoogleSeq.xml from the Console GoogleMap folder under the DB path and deserializes
        /// it into a GoogleSequence. A missing folder or file returns a new default GoogleSequence.
        /// XmlResolver is null, so external resources referenced by the XML are not fetched. Load
        /// and deserialize errors reach the caller.
        /// </summary>
        public static GoogleSequence LoadGoogleSeqXML()
        {
            GoogleSequence xmlSeq = new GoogleSequence();
            string seqXmlPath = CommUtil.GetDBPath() + @"\Console\GoogleMap\";

            DirectoryInfo xmlInfo = new DirectoryInfo(seqXmlPath);
            if (!xmlInfo.Exists)
            {
                return xmlSeq;
            }

            seqXmlPath = seqXmlPath + "\\" + m_strGoogleSeqFileName;
            if (!File.Exists(seqXmlPath))
            {
                return xmlSeq;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(seqXmlPath);
            string xmlValue = xmlDoc.InnerXml;
            xmlSeq = XMLSerializeManager.DeserializeObject<GoogleSequence>(xmlValue);
            xmlDoc = null;
            return xmlSeq;
        }

        /// <summary>
        /// Replaces GoogleSeq.xml with the serialized body, creating the folder if needed. The old
        /// file is deleted first. The UTF-8 bytes are then decoded to a string and written through
        /// a StreamWriter, whose default encoding is UTF-8. Exceptions are not caught.
        /// </summary>
        public static void SaveGoogleSeqXml(GoogleSequence body)
        {
            string strConfigPath = CommUtil.GetDBPath() + @"\Console\GoogleMap\";

            DirectoryInfo di = new DirectoryInfo(strConfigPath);
            if (!di.Exists)
            {
                Directory.CreateDirectory(strConfigPath);
            }

            strConfigPath = strConfigPath + "\\" + m_strGoogleSeqFileName;

            File.Delete(strConfigPath);

            byte[] objData = XMLSerializeManager.SerializeObject<GoogleSequence>(body);

            string strXMLData = System.Text.Encoding.UTF8.GetString(objData);

            FileStream fileStream = new FileStream(strConfigPath, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.Write(strXMLData);

            streamWriter.Close();
            fileStream.Close();

            streamWriter.Dispose();
            fileStream.Dispose();

            streamWriter = null;
            fileStream = null;
            objData = null;
            strXMLData = null;
        }

        /// <summary>
        /// File name used by both LoadGoogleSeqXML and SaveGoogleSeqXml; static initialisers run
        /// before any static method, so it is set before either uses it.
        /// </summary>
        private static string m_strGoogleSeqFileName = "GoogleSeq.xml";

        /// <summary>
        /// Writes GoogleInterval.xml in the same folder and the same way as SaveGoogleSeqXml,
        /// wrapping nInterval in a GoogleMoveEventInterval.
        /// </summary>
        public static void SaveMovingEventInterval(int nInterval)
        {
            string strConfigPath = CommUtil.GetDBPath() + @"\Console\GoogleMap\";

            DirectoryInfo di = new DirectoryInfo(strConfigPath);
            if (!di.Exists)
            {
                Directory.CreateDirectory(strConfigPath);
            }

            strConfigPath = strConfigPath + "\\GoogleInterval.xml";

            File.Delete(strConfigPath);

            GoogleMoveEventInterval gmei = new GoogleMoveEventInterval();
            gmei.nIntervalTime = nInterval;

            byte[] objData = XMLSerializeManager.SerializeObject<GoogleMoveEventInterval>(gmei);

            string strXMLData = System.Text.Encoding.UTF8.GetString(objData);

            FileStream fileStream = new FileStream(strConfigPath, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.Write(strXMLData);

            streamWriter.Close();
            fileStream.Close();

            streamWriter.Dispose();
            fileStream.Dispose();

            streamWriter = null;
            fileStream = null;
            objData = null;
            strXMLData = null;
        }

        /// <summary>
        /// Reads the interval from GoogleInterval.xml. A missing file, or any read or parse
        /// failure, writes and returns the default of 5. A missing folder returns a fresh
        /// GoogleMoveEventInterval without writing anything.
        /// </summary>
        public static GoogleMoveEventInterval LoadMovingEventInterval()
        {
            GoogleMoveEventInterval gmei = new GoogleMoveEventInterval();

            try
            {
                string seqXmlPath = CommUtil.GetDBPath() + @"\Console\GoogleMap\";

                DirectoryInfo xmlInfo = new DirectoryInfo(seqXmlPath);
                if (!xmlInfo.Exists)
                {
                    return gmei;
                }

                seqXmlPath = seqXmlPath + "\\GoogleInterval.xml";
                if (!File.Exists(seqXmlPath))
                {
                    gmei.nIntervalTime = 5;
                    SaveMovingEventInterval(5);
                    return gmei;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(seqXmlPath);
                string xmlValue = xmlDoc.InnerXml;
                gmei = XMLSerializeManager.DeserializeObject<GoogleMoveEventInterval>(xmlValue);
                xmlDoc = null;
                return gmei;
            }
            catch
            {
                gmei.nIntervalTime = 5;
                SaveMovingEventInterval(5);
                return gmei;
            }
        }
        
        /// <summary>
        /// Copies every file of sourceDirName into destDirName, creating the destination if needed,
        /// and recurses into subfolders when copySubDirs is true. CopyTo is called with overwrite
        /// false, so an existing file with the same name throws IOException.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }


            if (copySubDirs)
            {

                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
