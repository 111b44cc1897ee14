using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Garvaren.MotorSizer.Properties;

namespace Garvaren.MotorSizer
{
    /// <summary>
    /// The root node of the project tree. Its children are the sequences, and it saves them
    /// with the stage and motor rows they use to a .sizer file.
    /// </summary>
    public class ProjectData : MotorSizerTreeNode
    {
        private FileInfo fileInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectData(string name)
            : base(name)
        {
            this.Override.NodeAppearance.Image = Resources.Project16x16;
        }

        /// <summary>
        /// The file this project was last saved to or loaded from; null until then.
        /// </summary>
        public FileInfo FileInfo
        {
            get { return this.fileInfo; }
        }

        /// <summary>
        /// The child sequences in tree order. A new list is built on each call.
        /// </summary>
        public List<SequenceData> Sequences
        {
            get
            {
                List<SequenceData> retval = new List<SequenceData>();
                foreach (SequenceData sd in this.Nodes)
                {
                    retval.Add(sd);
                }

                return retval;
            }
        }

        /// <summary>
        /// Removes the sequence. Sequences that stacked it go back to SequenceData.None.
        /// </summary>
        public void RemoveSequence(SequenceData sequence)
        {
            foreach (SequenceData sd in this.Sequences)
            {
                if (sd.StackedAxis == sequence)
                {
                    sd.StackedAxis = SequenceData.None;
                }
            }

            sequence.Remove();
        }

        /// <summary>
        /// SequenceData.None and the other sequences that the given one can stack: those whose
        /// own stacking chain does not lead back to it.
        /// </summary>
        public List<SequenceData> GetAxesAvailableToStack(SequenceData sequence)
        {
            List<SequenceData> axes = new List<SequenceData>();
            axes.Add(SequenceData.None);
            List<SequenceData> sequences = this.Sequences;
            foreach (SequenceData sd in sequences)
            {
                // The walk starts at sd itself, so the sequence is never offered to itself. The
                // step limit ends a chain that loops without passing through the sequence.
                SequenceData axis = sd;
                for (int i = 0; i <= sequences.Count && axis != SequenceData.None && axis != sequence; i++)
                {
                    axis = axis.StackedAxis;
                }

                if (axis != sequence)
                {
                    axes.Add(sd);
                }
            }

            return axes;
        }

        /// <summary>
        /// Saves to the file the project was last saved to or loaded from.
        /// </summary>
        public void Save()
        {
            this.Save(this.fileInfo.FullName);
        }

        /// <summary>
        /// Writes the project, the stage and motor rows its sequences use, and the sequences in
        /// tree order to fileName, which becomes the project's file.
        /// </summary>
        public void Save(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("MotorSizer");
            doc.AppendChild(root);
            XmlElement project = this.ToXml(root);

            // The used rows are copied into an empty copy of the database, which writes them with
            // all their columns. Constraints are off so that a stage goes in without its motor.
            DataSet usedRows = null;
            foreach (SequenceData sd in this.Sequences)
            {
                foreach (DataRow row in new DataRow[] { sd.MotorData.Stage, sd.MotorData.Motor })
                {
                    if (row != null)
                    {
                        if (usedRows == null)
                        {
                            usedRows = row.Table.DataSet.Clone();
                            usedRows.EnforceConstraints = false;
                        }

                        DataTable table = usedRows.Tables[row.Table.TableName];
                        if (table.Rows.Find(row["Name"]) == null)
                        {
                            table.ImportRow(row);
                        }
                    }
                }
            }

            if (usedRows != null)
            {
                using (XmlWriter rows = project.CreateNavigator().AppendChild())
                {
                    usedRows.WriteXml(rows);
                }
            }

            foreach (SequenceData sd in this.Sequences)
            {
                sd.ToXml(project);
            }

            doc.Save(fileName);
            this.fileInfo = new FileInfo(fileName);
            Settings.Default.PrevProject = this.fileInfo.FullName;
        }

        /// <summary>
        /// Reads a project saved by Save. Stage and motor rows of the file go into motors first;
        /// a row that differs from the database row of the same name is settled through
        /// CompareMotorForm. Returns null, with motors unchanged, when the user cancels there.
        /// </summary>
        public static ProjectData Load(string fileName, Motors motors)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlElement project = doc.DocumentElement["ProjectData"];
            ProjectData pd = new ProjectData(string.Empty);
            pd.FromXml(project, motors);

            DataSet fileRows = motors.Clone();
            fileRows.EnforceConstraints = false;
            XmlElement rowsElement = project[motors.DataSetName, motors.Namespace];
            if (rowsElement != null)
            {
                fileRows.ReadXml(new XmlNodeReader(rowsElement), XmlReadMode.IgnoreSchema);
            }

            // Every conflict is asked about before motors is changed, so a cancel leaves it as it
            // was. Renames are keyed by table name and old name.
            List<DataRow> added = new List<DataRow>();
            List<DataRow[]> updated = new List<DataRow[]>();
            Dictionary<string, string> renamed = new Dictionary<string, string>();
            foreach (DataTable fileTable in fileRows.Tables)
            {
                DataTable table = motors.Tables[fileTable.TableName];
                foreach (DataRow fileData in fileTable.Rows)
                {
                    // A detached row of the database table has the typed row class that
                    // CompareMotorForm names in its text.
                    DataRow fileRow = table.NewRow();
                    fileRow.ItemArray = fileData.ItemArray;
                    DataRow current = table.Rows.Find(fileRow["Name"]);
                    if (current == null)
                    {
                        added.Add(fileRow);
                    }
                    else if (!current["LastModified"].Equals(fileRow["LastModified"]))
                    {
                        using (CompareMotorForm compareForm = new CompareMotorForm(fileRow, current, table))
                        {
                            if (compareForm.ShowDialog() != DialogResult.OK || compareForm.Outcome == CompareMotorForm.Outcomes.Cancel)
                            {
                                return null;
                            }

                            if (compareForm.Outcome == CompareMotorForm.Outcomes.UseNew)
                            {
                                updated.Add(new DataRow[] { current, fileRow });
                            }
                            else if (compareForm.Outcome == CompareMotorForm.Outcomes.Rename)
                            {
                                renamed[table.TableName + "/" + fileRow["Name"]] = compareForm.NewName;
                                fileRow["Name"] = compareForm.NewName;
                                added.Add(fileRow);
                            }
                        }
                    }
                }
            }

            foreach (DataRow row in added)
            {
                row.Table.Rows.Add(row);
            }

            foreach (DataRow[] rows in updated)
            {
                rows[0].ItemArray = rows[1].ItemArray;
            }

            // Sequence types are resolved from the element name, as SequenceData.FromXml resolves
            // moves.
            foreach (XmlNode node in project.ChildNodes)
            {
                Type t = node.Name.EndsWith("SequenceData") ? Type.GetType("Garvaren.MotorSizer." + node.Name, false) : null;
                if (t != null)
                {
                    SequenceData sd = (SequenceData)t.GetConstructor(Type.EmptyTypes).Invoke(null);
                    sd.FromXml((XmlElement)node, motors);
                    // A sequence reads the old name, which still names the database row; it is
                    // moved to the file's row that was added under the new name.
                    sd.MotorData.Stage = Renamed(sd.MotorData.Stage, renamed);
                    sd.MotorData.Motor = Renamed(sd.MotorData.Motor, renamed);
                    pd.Nodes.Add(sd);
                }
            }

            List<string> messages = new List<string>();
            foreach (SequenceData sd in pd.Sequences)
            {
                sd.SetStackedAxis();
                if (sd.StageReplaced && sd.ReplacedStageInformation.Message.Length > 0)
                {
                    messages.Add(sd.ReplacedStageInformation.Message);
                }

                if (sd.MotorReplaced && sd.ReplacedMotorInformation.Message.Length > 0)
                {
                    messages.Add(sd.ReplacedMotorInformation.Message);
                }
            }

            pd.fileInfo = new FileInfo(fileName);
            Settings.Default.PrevProject = pd.fileInfo.FullName;
            if (messages.Count > 0)
            {
                MessageBox.Show(string.Join(Environment.NewLine, messages.ToArray()), "Motor Sizer");
            }

            return pd;
        }

        /// <summary>
        /// The row that a Rename outcome added in place of row, or row itself.
        /// </summary>
        private static DataRow Renamed(DataRow row, Dictionary<string, string> renamed)
        {
            string newName;
            if (row != null && renamed.TryGetValue(row.Table.TableName + "/" + row["Name"], out newName))
            {
                return row.Table.Rows.Find(newName);
            }

            return row;
        }
    }
}
