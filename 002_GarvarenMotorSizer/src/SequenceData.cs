/*
 * Holds the abstract base for a sequence of moves on one axis in a project tree, together with two
 * static tables that map retired stage and motor names to their current names. A static
 * constructor fills both tables and creates the shared None sequence before any instance is used.
 * Loading runs FromXml to restore the id, the stacked-axis id and each move. SetStackedAxis must
 * run afterwards, once every sibling sequence exists, to turn the stored id into a reference. The
 * Find methods resolve a catalogue row by exact name, then through an alias, then by falling back
 * to the first row, and they record any substitution in a ReplacedItemInformation whose Message
 * text a caller can show.
 */
namespace Garvaren.MotorSizer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;

    /// <summary>
    /// Each sequence is a tree node whose child nodes are its moves. Derived types supply plotting,
    /// adding and removing moves, and motor validation, and they may override StackedAxis and
    /// MotorData, which do nothing useful in this base.
    /// </summary>
    public abstract class SequenceData : MotorSizerTreeNode
    {
        #region constants

        /// <summary>
        /// Reasons why an item is replaced with another item.
        /// </summary>
        public enum ReplacementReason
        {
            /// <summary>
            /// Item was not found.  No equivalent could be substituted.
            /// </summary>
            NotFound = 0, 

            /// <summary>
            /// Item was deprecated and renamed.
            /// </summary>
            Renamed = 1,

            /// <summary>
            /// Item was deprecated and replaced with a new item.
            /// </summary>
            Replaced = 2,
        }

        /// <summary>
        /// Contains information about replaced/renamed items.
        /// </summary>
        public class ReplacedItemInformation
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ReplacedItemInformation"/> class.
            /// </summary>
            public ReplacedItemInformation()
                : this(string.Empty, string.Empty, ReplacementReason.NotFound, false)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ReplacedItemInformation"/> class.
            /// </summary>
            public ReplacedItemInformation(string replacedItemName, string replacementItemName, ReplacementReason reason)
                : this(replacedItemName, replacementItemName, reason, false)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ReplacedItemInformation"/> class.
            /// </summary>
            public ReplacedItemInformation(string replacedItemName, string replacementItemName, ReplacementReason reason, bool hideMessage)
            {
                // The other two constructors chain here, so a default instance has empty names,
                // reason NotFound and a visible message. Nothing checks the names for null, and
                // string.Format writes a null name as an empty string.
                this.ReplacedItemName = replacedItemName;
                this.ReplacementItemName = replacementItemName;
                this.Reason = reason;
                this.HideMessage = hideMessage;
            }

            /// <summary>
            /// Gets the formatted message that should appear when this item is replaced.
            /// </summary>
            public string Message
            {
                // The text is built on every read from the current property values and is never
                // cached, so changing Reason or a name afterwards changes the message.
                get
                {
                    // Starting from an empty string means both the hidden case and a reason
                    // outside the three cases return an empty string rather than null, so callers
                    // can test for an empty message.
                    string message = string.Empty;
                    if (this.HideMessage)
                    {
                        return message;
                    }

                    // Each reason picks its own sentence, with the old name first and the new name
                    // second. For example, ReplacedItemName "A" and ReplacementItemName "B" with
                    // reason Replaced give "A has been replaced with B."
                    switch (this.Reason)
                    {
                        case ReplacementReason.NotFound:
                            // A default-constructed instance lands here with both names empty and
                            // gives this sentence with blanks where the names go.
                            message = string.Format(@"{0} was not found. The selection has been changed to {1}.", this.ReplacedItemName, this.ReplacementItemName);
                            break;
                        case ReplacementReason.Replaced:
                            message = string.Format(@"{0} has been replaced with {1}.", this.ReplacedItemName, this.ReplacementItemName);
                            break;
                        case ReplacementReason.Renamed:
                            message = string.Format(@"{0} has been renamed as {1}.", this.ReplacedItemName, this.ReplacementItemName);
                            break;
                    }

                    return message;
                }
            }

            #region PublicProperties 

            /// <summary>
            /// Gets or sets the name of the item that was replaced.
            /// </summary>
            public string ReplacedItemName
            {
                // The alias tables store each entry under this same old name as its key.
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the name of the item that served as the replacement option.
            /// </summary>
            public string ReplacementItemName
            {
                // For an alias entry this is the name looked up in the catalogue table. For a
                // NotFound fallback it is the name of the row that was used instead.
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the reason that the item was replaced.
            /// </summary>
            public ReplacementReason Reason
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether the related message should be suppressed.
            /// </summary>
            public bool HideMessage
            {
                // When true, Message returns an empty string whatever the reason, so the
                // substitution still happens but produces no text.
                get;
                set;
            }

            #endregion

        }

        #endregion

        /// <summary>
        /// This object means nothing is being stacked
        /// </summary>
        public static SequenceData None;

        /// <summary>
        /// Contains mappings names of stages that don't exist anymore to their current replacements.
        /// </summary>
        private static Dictionary<string, ReplacedItemInformation> stageNameAliases;

        /// <summary>
        /// Contains mappings names of motors that don't exist anymore to their current replacements.
        /// </summary>
        private static Dictionary<string, ReplacedItemInformation> motorNameAliases;

        /// <summary>
        /// Holds the id read by FromXml until SetStackedAxis resolves it, and 0 means no stacked
        /// axis. ToXml never writes this field back. It writes StackedAxis.Id instead, so an
        /// unresolved id is lost on the next save.
        /// </summary>
        private long stackedAxisId;     //the ID of another sequence data
        
        /// <summary>
        /// Unique identifier of this sequence data
        /// </summary>
        protected long id;
        /// <summary>
        /// Both mass objects are created with the instance and exposed only through getters. Every
        /// read therefore returns the same object, and callers change its value rather than
        /// replacing it.
        /// </summary>
        protected UnitableEmptiableWithEvents<MassUnit> stackedAxisMass = new UnitableEmptiableWithEvents<MassUnit>();
        protected UnitableEmptiableWithEvents<MassUnit> totalMass = new UnitableEmptiableWithEvents<MassUnit>();
        /// <summary>
        /// Read through MotorValid and MotorErrors. This class never assigns them, so until a
        /// derived type does, they stay false and null.
        /// </summary>
        protected bool motorValid;
        protected string motorErrors;
        /// <summary>
        /// Backing fields for MotorReplaced and StageReplaced. They are changed through the
        /// protected setters so that a real change raises PropertyChanged.
        /// </summary>
        private bool motorReplaced;
        private bool stageReplaced;
        /// <summary>
        /// These start as default entries, but the Find methods replace the reference. An exact
        /// match sets null, an alias hit sets the shared alias entry, and a fallback sets a fresh
        /// NotFound entry, so readers of the Replaced properties must allow null.
        /// </summary>
        protected ReplacedItemInformation replacedMotorInformation = new ReplacedItemInformation();
        protected ReplacedItemInformation replacedStageInformation = new ReplacedItemInformation();

        /// <summary>
        /// Sets up the empty sequence and the tables of renamed and replaced stages and motors.
        /// </summary>
        static SequenceData()
        {
            // One shared sequence stands for "no stacked axis". The base StackedAxis getter
            // returns it, so an unstacked sequence yields this object rather than null.
            SequenceData.None = new LinearSequenceData("None", 0L);
            // Both tables must exist before the Add calls below, because AddStageAlias and
            // AddMotorAlias write into these static fields directly. Keys use the default string
            // comparer, which is ordinal and case-sensitive.
            SequenceData.stageNameAliases = new Dictionary<string, ReplacedItemInformation>();
            SequenceData.motorNameAliases = new Dictionary<string, ReplacedItemInformation>();

            // Each call adds one key. Dictionary.Add throws on a repeated key, and an exception in
            // a static constructor turns every later use of the type into a
            // TypeInitializationException. Several old names may share one new name, because only
            // keys must be distinct.
            AddStageAlias("ABL10025", "ABL1000-025", ReplacementReason.Renamed, true);
            AddStageAlias("ABL10050", "ABL1000-050", ReplacementReason.Renamed, true);
            AddStageAlias("ABL10100", "ABL1000-100", ReplacementReason.Renamed, true);
            AddStageAlias("ABL10150", "ABL1000WB-150", ReplacementReason.Renamed, true);
            AddStageAlias("ABL10050L", "ABL1000WB-050", ReplacementReason.Renamed, true);
            AddStageAlias("ABL10100L", "ABL1000WB-100", ReplacementReason.Renamed, true);
            AddStageAlias("ABL10150L", "ABL1000WB-150", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15005", "ABL1500-050", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15010", "ABL1500-100", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15020", "ABL1500-200", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15030", "ABL1500-300", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15040", "ABL1500-400", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15050", "ABL1500-500", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15005Z", "ABL1500Z-050", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15010Z", "ABL1500Z-100", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15015Z", "ABL1500Z-150", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15020Z", "ABL1500Z-200", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15020WB", "ABL1500WB-200", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15030WB", "ABL1500WB-300", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15040WB", "ABL1500WB-400", ReplacementReason.Renamed, true);
            AddStageAlias("ABL15050WB", "ABL1500WB-500", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20010", "ABL2000-0100", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20020", "ABL2000-0200", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20030", "ABL2000-0300", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20040", "ABL2000-0400", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20050", "ABL2000-0500", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20075", "ABL2000-0750", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20100", "ABL2000-1000", ReplacementReason.Renamed, true);
            AddStageAlias("ABL20120", "ABL2000-1200", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80020-SC", "ABL8000-0200-SC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80030-SC", "ABL8000-0300-SC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80040-SC", "ABL8000-0400-SC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80050-SC", "ABL8000-0500-SC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80075-SC", "ABL8000-0750-SC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80100-SC", "ABL8000-1000-SC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80020-LC", "ABL8000-0200-LC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80030-LC", "ABL8000-0300-LC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80040-LC", "ABL8000-0400-LC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80050-LC", "ABL8000-0500-LC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80075-LC", "ABL8000-0750-LC", ReplacementReason.Renamed, true);
            AddStageAlias("ABL80100-LC", "ABL8000-1000-LC", ReplacementReason.Renamed, true);
            AddStageAlias("ALS10010", "ALS1000-100", ReplacementReason.Renamed, true);
            AddStageAlias("ALS10015", "ALS1000-150", ReplacementReason.Renamed, true);
            AddStageAlias("ALS10020", "ALS1000-200", ReplacementReason.Renamed, true);
            AddStageAlias("ALS10030", "ALS1000-300", ReplacementReason.Renamed, true);
            AddStageAlias("ALS10045", "ALS1000-450", ReplacementReason.Renamed, true);
            AddStageAlias("ALS22010", "ALS2200-100", ReplacementReason.Renamed, true);
            AddStageAlias("ALS22015", "ALS2200-150", ReplacementReason.Renamed, true);
            // Entries with reason Replaced and hideMessage false, like this group, produce a
            // visible sentence. The Renamed entries above pass true and produce an empty message.
            AddStageAlias("ALS36010", "ALS36210 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("ALS36020", "ALS36220 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("ALS36030", "ALS36230 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("ALS36040", "ALS36240 (Lower)", ReplacementReason.Replaced, false);
            // A name carrying a suffix is a separate key from the same name without it, because
            // lookup uses the exact string with no prefix or partial matching.
            AddStageAlias("ALS36010 (Lower)", "ALS36210 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36010 (Upper)", "ALS36210 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36020 (Lower)", "ALS36220 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36020 (Upper)", "ALS36220 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36030 (Lower)", "ALS36230 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36030 (Upper)", "ALS36230 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36040 (Lower)", "ALS36240 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ALS36040 (Upper)", "ALS36240 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-25-L", "ANT95L-025", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-50-L", "ANT95L-050", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-75-L", "ANT95L-075", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-100-L", "ANT95L-100", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-25XY (Lower)", "ANT95XY-025 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-25XY (Upper)", "ANT95XY-025 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-50XY (Lower)", "ANT95XY-050 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-50XY (Upper)", "ANT95XY-050 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-25-L-Z", "ANT95LZ-025", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-50-L-Z", "ANT95LZ-050", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-3-V", "ANT95V-3", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-035-L", "ANT130L-035", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-060-L", "ANT130L-060", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-110-L", "ANT130L-110", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-160-L", "ANT130L-160", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-060-XY (Lower)", "ANT130XY-060 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-060-XY (Upper)", "ANT130XY-060 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-110-XY (Lower)", "ANT130XY-110 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-110-XY (Upper)", "ANT130XY-110 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-160-XY (Lower)", "ANT130XY-160 (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-160-XY (Upper)", "ANT130XY-160 (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-035-L-Z", "ANT130LZ-035", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-060-L-Z", "ANT130LZ-060", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-035-L-ZS", "ANT130LZS-035", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-060-L-ZS", "ANT130LZS-060", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-110-L-ZS", "ANT130LZS-110", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-160-L-ZS", "ANT130LZS-160", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-5-V", "ANT130V-5", ReplacementReason.Renamed, true);
            AddStageAlias("ANT180-160-L", "ANT180L-160", ReplacementReason.Renamed, true);
            AddStageAlias("ANT180-210-L", "ANT180L-210", ReplacementReason.Renamed, true);
            AddStageAlias("ANT180-260-L", "ANT180L-260", ReplacementReason.Renamed, true);
            AddStageAlias("ANT180-360-L", "ANT180L-360", ReplacementReason.Renamed, true);
            AddStageAlias("PLANAR DL-100XY (Upper)", "PlanarDL-100XY (Upper)", ReplacementReason.Renamed, true);
            AddStageAlias("PLANAR DL-100XY (Lower)", "PlanarDL-100XY (Lower)", ReplacementReason.Renamed, true);
            AddStageAlias("PLANAR DL-200XY-UX1 (Upper)", "PlanarDL-200XY-M1 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-200XY-UX2 (Upper)", "PlanarDL-200XY-M2 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-200XY-LX1 (Lower)", "PlanarDL-200XY-M1 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-200XY-LX2 (Lower)", "PlanarDL-200XY-M3 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-300XY-UX1 (Upper)", "PlanarDL-300XY-M1 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-300XY-UX2 (Upper)", "PlanarDL-300XY-M2 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-300XY-LX1 (Lower)", "PlanarDL-300XY-M1 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DL-300XY-LX2 (Lower)", "PlanarDL-300XY-M3 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-150XY-UX1 (Upper)", "PlanarDLA-150XY-M1 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-150XY-UX2 (Upper)", "PlanarDLA-150XY-M2 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-150XY-LX1 (Lower)", "PlanarDLA-150XY-M1 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-150XY-LX2 (Lower)", "PlanarDLA-150XY-M3 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-250XY-UX1 (Upper)", "PlanarDLA-250XY-M1 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-250XY-UX2 (Upper)", "PlanarDLA-250XY-M2 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-250XY-LX1 (Lower)", "PlanarDLA-250XY-M1 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-250XY-LX2 (Lower)", "PlanarDLA-250XY-M3 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-330XY-UX1 (Upper)", "PlanarDLA-330XY-M1 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-330XY-UX2 (Upper)", "PlanarDLA-330XY-M2 (Upper)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-330XY-LX1 (Lower)", "PlanarDLA-330XY-M1 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("PLANAR DLA-330XY-LX2 (Lower)", "PlanarDLA-330XY-M3 (Lower)", ReplacementReason.Replaced, false);
            AddStageAlias("ABRS-150MP", "ABRS150MP", ReplacementReason.Renamed, true);
            AddStageAlias("ABRS-200MP", "ABRS200MP", ReplacementReason.Renamed, true);
            AddStageAlias("ABRS-250MP", "ABRS250MP", ReplacementReason.Renamed, true);
            AddStageAlias("ABRS-300MP", "ABRS300MP", ReplacementReason.Renamed, true);
            AddStageAlias("ABRT-150", "ABRT150", ReplacementReason.Renamed, true);
            AddStageAlias("ABRT-200", "ABRT200", ReplacementReason.Renamed, true);
            AddStageAlias("ABRT-260", "ABRT260", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-100LP", "ACS100LP", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150LP", "ACS150LP", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-200LP", "ACS200LP", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-100-85-ER", "ACS100-85-ER", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-100-135-ER", "ACS100-135-ER", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150-115-ER", "ACS150-115-ER", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150-115-3J", "ACS150-115-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150-135-ER", "ACS150-135-ER", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150-135-3J", "ACS150-135-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150-180-ER", "ACS150-180-ER", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-150-180-3J", "ACS150-180-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-200-155-3J", "ACS200-155-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-200-185-3J", "ACS200-185-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-260-160-3J", "ACS260-160-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ACS-260-180-3J", "ACS260-180-3J", ReplacementReason.Renamed, true);
            AddStageAlias("ADRS-100", "ADRS100", ReplacementReason.Renamed, true);
            AddStageAlias("ADRS-150", "ADRS150", ReplacementReason.Renamed, true);
            AddStageAlias("ADRS-200", "ADRS200", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-100-85", "ADRT100-85", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-100-135", "ADRT100-135", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-150-115", "ADRT150-115", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-150-135", "ADRT150-135", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-150-180", "ADRT150-180", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-200-155", "ADRT200-155", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-200-185", "ADRT200-185", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-260-160", "ADRT260-160", ReplacementReason.Renamed, true);
            AddStageAlias("ADRT-260-180", "ADRT260-180", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-50", "AGR50", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-50-LI", "AGR50-TR", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-75", "AGR75", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-75-LI", "AGR75-TR", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-100", "AGR100", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-100-LI", "AGR100-TR", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-150", "AGR150", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-150-LI", "AGR150-TR", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-200", "AGR200", ReplacementReason.Renamed, true);
            AddStageAlias("AGR-200-LI", "AGR200-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-100-LP", "ALAR100LP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-100-LP-LI", "ALAR100LP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-100-SP", "ALAR100SP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-100-SP-LI", "ALAR100SP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-150-LP", "ALAR150LP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-150-LP-LI", "ALAR150LP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-150-SP", "ALAR150SP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-150-SP-LI", "ALAR150SP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-200-LP", "ALAR200LP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-200-LP-LI", "ALAR200LP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-200-SP", "ALAR200SP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-200-SP-LI", "ALAR200SP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-250-LP", "ALAR250LP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-250-LP-LI", "ALAR250LP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-250-SP-2", "ALAR250SP-M1", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-250-SP-2-LI", "ALAR250SP-M1-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-250-SP-3", "ALAR250SP-M2", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-250-SP-3-LI", "ALAR250SP-M2-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-325-LP", "ALAR325LP", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-325-LP-LI", "ALAR325LP-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-325-SP-2", "ALAR325SP-M1", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-325-SP-2-LI", "ALAR325SP-M1-TR", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-325-SP-3", "ALAR325SP-M2", ReplacementReason.Renamed, true);
            AddStageAlias("ALAR-325-SP-3-LI", "ALAR325SP-M2-TR", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100LP (Azimuth)", "AMG100LP (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100LP (Elevation)", "AMG100LP (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150LP (Azimuth)", "AMG150LP (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150LP (Elevation)", "AMG150LP (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200LP (Azimuth)", "AMG200LP (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200LP (Elevation)", "AMG200LP (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200 (Azimuth)", "AMG200 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200 (Elevation)", "AMG200 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300 (Azimuth)", "AMG300 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300 (Elevation)", "AMG300 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-400 (Azimuth)", "AMG400 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-400 (Elevation)", "AMG400 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-500 (Azimuth)", "AMG500 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-500 (Elevation)", "AMG500 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-600 (Azimuth)", "AMG600 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-600 (Elevation)", "AMG600 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100GR-ACONT (Azimuth)", "AMG100GR-TRCNT (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100GR-A180 (Azimuth)", "AMG100GR-TR180 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100GR-ECONT (Elevation)", "AMG100GR-TRCNT (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100GR-E90 (Elevation)", "AMG100GR-TR90 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-100GR-E315 (Elevation)", "AMG100GR-TR315 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150GR-ACONT (Azimuth)", "AMG150GR-TRCNT (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150GR-A180 (Azimuth)", "AMG150GR-TR180 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150GR-ECONT (Elevation)", "AMG150GR-TRCNT (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150GR-E90 (Elevation)", "AMG150GR-TR90 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-150GR-E315 (Elevation)", "AMG150GR-TR315 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200GR-ACONT (Azimuth)", "AMG200GR-TRCNT (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200GR-A180 (Azimuth)", "AMG200GR-TR180 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200GR-ECONT (Elevation)", "AMG200GR-TRCNT (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200GR-E90 (Elevation)", "AMG200GR-TR90 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-200GR-E180 (Elevation)", "AMG200GR-TR315 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300GR-ACONT (Azimuth)", "AMG300GR-TRCNT (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300GR-A180 (Azimuth)", "AMG300GR-TR180 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300GR-ECONT (Elevation)", "AMG300GR-TRCNT (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300GR-E90 (Elevation)", "AMG300GR-TR90 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("AMG-300GR-E315 (Elevation)", "AMG300GR-TR315 (Elevation)", ReplacementReason.Renamed, true);
            AddStageAlias("ANT-20G-50", "ANT20G-050", ReplacementReason.Renamed, true);
            AddStageAlias("ANT-20G-90", "ANT20G-090", ReplacementReason.Renamed, true);
            AddStageAlias("ANT-20G-110", "ANT20G-110", ReplacementReason.Renamed, true);
            AddStageAlias("ANT-20G-160", "ANT20G-160", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-20-R", "ANT95R-020", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-180-R", "ANT95R-180", ReplacementReason.Renamed, true);
            AddStageAlias("ANT95-360-R", "ANT95R-360", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-20-R", "ANT130R-020", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-180-R", "ANT130R-180", ReplacementReason.Renamed, true);
            AddStageAlias("ANT130-360-R", "ANT130R-360", ReplacementReason.Renamed, true);
            AddStageAlias("AOM360D-20 (Aximuth)", "AOM360D-20 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AOM360D-30 (Aximuth)", "AOM360D-30 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AOM360D-40 (Aximuth)", "AOM360D-40 (Azimuth)", ReplacementReason.Renamed, true);
            AddStageAlias("AOM360D-50 (Aximuth)", "AOM360D-50 (Azimuth)", ReplacementReason.Renamed, true);
            // These Renamed entries pass false, so Message shows the rename sentence for them.
            // Reason and visibility are chosen per entry and do not depend on each other.
            AddStageAlias("APR150DR-115", "APR150DR-115-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-115-A", "APR150DR-115-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-115-A-LI", "APR150DR-115-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-115-B", "APR150DR-115-M2", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-115-B-LI", "APR150DR-115-M2-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-115-LI", "APR150DR-115-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-135", "APR150DR-135-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-135-A", "APR150DR-135-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-135-A-LI", "APR150DR-135-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-135-B", "APR150DR-135-M2", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-135-B-LI", "APR150DR-135-M2-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-135-LI", "APR150DR-135-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-180", "APR150DR-180-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-180-A", "APR150DR-180-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-180-A-LI", "APR150DR-180-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-180-B", "APR150DR-180-M2", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-180-B-LI", "APR150DR-180-M2-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR150DR-180-LI", "APR150DR-180-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-155", "APR200DR-155-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-155-LI", "APR200DR-155-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-185", "APR200DR-185-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-185-LI", "APR200DR-185-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-155-A", "APR200DR-155-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-155-A-LI", "APR200DR-155-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-185-A", "APR200DR-185-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-185-A-LI", "APR200DR-185-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-155-B", "APR200DR-155-M2", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-155-B-LI", "APR200DR-155-M2-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-185-B", "APR200DR-185-M2", ReplacementReason.Renamed, false);
            AddStageAlias("APR200DR-185-B-LI", "APR200DR-185-M2-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-160", "APR260DR-160-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-160-A", "APR260DR-160-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-160-A-LI", "APR260DR-160-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-160-LI", "APR260DR-160-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-180", "APR260DR-180-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-180-A", "APR260DR-180-M1", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-180-A-LI", "APR260DR-180-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("APR260DR-180-LI", "APR260DR-180-M1-TR", ReplacementReason.Renamed, false);
            AddStageAlias("ARMS-150-M-12", "ARMS150-M1", ReplacementReason.Renamed, true);
            AddStageAlias("ARMS-150-M-37", "ARMS150-M2", ReplacementReason.Renamed, true);
            AddStageAlias("ARMS-200-M-56", "ARMS200-M1", ReplacementReason.Renamed, true);
            AddStageAlias("ARMS-200-M-80", "ARMS200-M2", ReplacementReason.Renamed, true);
            AddStageAlias("ARMS-260-M-100", "ARMS260-M1", ReplacementReason.Renamed, true);
            AddStageAlias("ARMS-260-M-146", "ARMS260-M2", ReplacementReason.Renamed, true);
            AddStageAlias("ASR1100", "ASR1100-HS", ReplacementReason.Renamed, false);
            AddStageAlias("ASR1200", "ASR1200-HS", ReplacementReason.Renamed, false);
            AddStageAlias("ASRT-185", "ASRT185DR", ReplacementReason.Renamed, true);
            AddStageAlias("ASRT-185-A", "ASRT185DR-A", ReplacementReason.Renamed, true);
            AddStageAlias("ASRT-245", "ASRT245DR", ReplacementReason.Renamed, true);
            AddStageAlias("ASRT-245-A", "ASRT245DR-A", ReplacementReason.Renamed, true);
            AddStageAlias("ASRT-300", "ASRT300DR", ReplacementReason.Renamed, true);
            AddStageAlias("ASRT-300-A", "ASRT300DR-A", ReplacementReason.Renamed, true);
            AddStageAlias("AXR-150D B-axis", "AXR-150 B-Axis", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN1-ACS ROTARY", "LaserTurn1 Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN2-ASR ROTARY", "LaserTurn2-SS-DCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN2-ASR-WCRU ROTARY", "LaserTurn2-SS-WCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN5-ACS ROTARY", "LaserTurn5-ACS Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN2-ASR-HS ROTARY", "LaserTurn2-HS-DCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN2-ASR-WCRU-HS ROTARY", "LaserTurn2-HS-WCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN5-ASR ROTARY", "LaserTurn5-ASR-SS-DCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN5-ASR-WCRU ROTARY", "LaserTurn5-ASR-SS-WCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN5-ASR-HS ROTARY", "LaserTurn5-ASR-HS-DCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("LASERTURN5-ASR-WCRU-HS ROTARY", "LaserTurn5-ASR-HS-WCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("VASCULATHE-ACS ROTARY", "VascuLathe-ACS Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("VASCULATHE-ASR ROTARY", "VascuLathe-ASR-SS-DCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("VASCULATHE-ASR-WCRU ROTARY", "VascuLathe-ASR-SS-WCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("VASCULATHE-ASR-HS ROTARY", "VascuLathe-ASR-HS-DCUT Rotary", ReplacementReason.Renamed, true);
            AddStageAlias("VASCULATHE-ASR-WCRU-HS ROTARY", "VascuLathe-ASR-HS-WCUT Rotary", ReplacementReason.Renamed, true);

            // Motor aliases live in their own table, so the same string could map differently as a
            // stage and as a motor. Only FindLinearMotor and FindRotaryMotor read this table.
            AddMotorAlias("BLMC-92-A", "BLMC-92-A (-S Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMC-142-A", "BLMC-142-A (-S Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMC-192-A", "BLMC-192-A (-S Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMC-267-A", "BLMC-267-A (-S Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-142-A", "BLMFI-142-A (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-142-B", "BLMFI-142-B (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-264-A", "BLMFI-264-A (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-264-B", "BLMFI-264-B (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-325-A", "BLMFI-325-A (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-325-B", "BLMFI-325-B (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-386-A", "BLMFI-386-A (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-386-B", "BLMFI-386-B (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-81-A", "BLMFI-81-A (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFI-81-B", "BLMFI-81-B (-P Track)", ReplacementReason.Renamed, false);
            AddMotorAlias("BLMFS-142-A", "BLMFS-142-A (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-142-B", "BLMFS-142-B (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-264-A", "BLMFS-264-A (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-264-B", "BLMFS-264-B (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-325-A", "BLMFS-325-A (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-325-B", "BLMFS-325-B (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-386-A", "BLMFS-386-A (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-386-B", "BLMFS-386-B (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-81-A", "BLMFS-81-A (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BLMFS-81-B", "BLMFS-81-B (-P Track)", ReplacementReason.Replaced, false);
            AddMotorAlias("BM130E", "BM130", ReplacementReason.Renamed, true);
            AddMotorAlias("BM1400E", "BM1400", ReplacementReason.Renamed, true);
            AddMotorAlias("BM2000E", "BM2000", ReplacementReason.Renamed, true);
            AddMotorAlias("BM200E", "BM200", ReplacementReason.Renamed, true);
            AddMotorAlias("BM20E", "BM20", ReplacementReason.Renamed, true);
            AddMotorAlias("BM250E", "BM250", ReplacementReason.Renamed, true);
            AddMotorAlias("BM3400E", "BM3400", ReplacementReason.Renamed, true);
            AddMotorAlias("BM4500E", "BM4500", ReplacementReason.Renamed, true);
            AddMotorAlias("BM500E", "BM500", ReplacementReason.Renamed, true);
            AddMotorAlias("BM6400E", "BM6400", ReplacementReason.Renamed, true);
            AddMotorAlias("BM75E", "BM75", ReplacementReason.Renamed, true);
            AddMotorAlias("BM800E", "BM800", ReplacementReason.Renamed, true);
            AddMotorAlias("S-76-35-A (ADRT)", "S-76-35-A", ReplacementReason.Replaced, false);
            AddMotorAlias("S-76-85-A (ADRT)", "S-76-85-A", ReplacementReason.Replaced, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        public SequenceData(string name)
            : base(name)
        {
            this.Override.NodeAppearance.Image = Properties.Resources.Sequence16x16;
            // The creation time in ticks becomes the id that another sequence stores to refer to
            // this one. Two sequences created within the same tick get the same id. FromXml
            // overwrites this value with the saved id when loading.
            this.id = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Used by other SequenceData instances, hides from external
        /// </summary>
        protected long Id
        {
            // Protected, yet other instances' ids are reachable from this class because the access
            // goes through the SequenceData type. ToXml and SetStackedAxis read partners' ids this
            // way.
            get { return this.id; }
            set { this.id = value; }
        }

        public virtual MotorData MotorData
        {
            // The base has no motor and returns null, so callers must handle null unless a derived
            // type overrides this.
            get { return null; }
        }

        /// <summary>
        /// Immutable list of moves.
        /// </summary>
        public List<MoveData> Moves
        {
            get
            {
                // A new list is built on each read. Adding to it or removing from it does not
                // touch the child nodes, so AddMove and RemoveMove are the way to change them.
                // Every child node is cast to MoveData, so a node of another type makes this
                // getter throw InvalidCastException.
                List<MoveData> retval = new List<MoveData>();
                foreach (MoveData move in this.Nodes)
                {
                    retval.Add(move);
                }

                return retval;
            }
        }

        /// <summary>
        /// Aligns this sequence data next to another and stacks them
        /// </summary>
        public virtual SequenceData StackedAxis
        {
            // The base sequence stacks nothing: the getter returns None and the setter discards
            // the value. SetStackedAxis therefore has an effect only in derived types that
            // override this property.
            get { return SequenceData.None; }
            set { }
        }

        public UnitableEmptiableWithEvents<MassUnit> StackedAxisMass
        {
            get
            {
                return this.stackedAxisMass;
            }
        }

        public UnitableEmptiableWithEvents<MassUnit> TotalMass
        {
            get
            {
                return this.totalMass;
            }
        }

        public bool MotorValid
        {
            get
            {
                return this.motorValid;
            }
        }

        public string MotorErrors
        {
            get
            {
                return this.motorErrors;
            }
        }

        /// <summary>
        /// Returns true if the motor had a name which was not found and
        /// it was replaced with a known motor.
        /// </summary>
        public bool MotorReplaced
        {
            get
            {
                return this.motorReplaced;
            }

            // Only this class and derived types can set the flag. Outside code learns of changes
            // through PropertyChanged.
            protected set
            {
                // Assigning the current value raises nothing. The false set on every exact-match
                // lookup therefore stays silent unless the flag was true before.
                if (this.motorReplaced != value)
                {
                    this.motorReplaced = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("MotorReplaced"));
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="ReplacedItemInformation"/> object describing the reason
        /// why the selected motor was changed.
        /// </summary>
        public ReplacedItemInformation ReplacedMotorInformation
        {
            // This can be null after an exact match in a Find method, because those methods
            // replace the field reference rather than clearing the object.
            get
            {
                return this.replacedMotorInformation;
            }
        }

        /// <summary>
        /// Returns true if the stage had a name which was not found and
        /// it was replaced with a known stage.
        /// </summary>
        public bool StageReplaced
        {
            get
            {
                return this.stageReplaced;
            }

            protected set
            {
                if (this.stageReplaced != value)
                {
                    this.stageReplaced = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("StageReplaced"));
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="ReplacedItemInformation"/> object describing the reason
        /// why the selected stage was changed.
        /// </summary>
        public ReplacedItemInformation ReplacedStageInformation
        {
            get
            {
                return this.replacedStageInformation;
            }
        }

        #region Methods

        /// <summary>
        /// Registers an old stage name together with its current replacement.
        /// </summary>
        private static void AddStageAlias(string oldName, string newName, ReplacementReason reason, bool hideMessage)
        {
            // The key is the old name, and the stored entry carries both names and the reason. A
            // lookup gets the whole substitution record without building anything. The same record
            // object is handed to every sequence that hits this alias.
            SequenceData.stageNameAliases.Add(oldName, new ReplacedItemInformation(oldName, newName, reason, hideMessage));
        }

        /// <summary>
        /// Registers an old motor name together with its current replacement.
        /// </summary>
        private static void AddMotorAlias(string oldName, string newName, ReplacementReason reason, bool hideMessage)
        {
            // Same pattern as AddStageAlias, writing into the motor table, which only the motor
            // lookups read.
            SequenceData.motorNameAliases.Add(oldName, new ReplacedItemInformation(oldName, newName, reason, hideMessage));
        }

        /// <summary>
        /// Overload for callers without a time unit. It delegates to the abstract overload that
        /// derived types implement.
        /// </summary>
        public MotorSizerPlotData GeneratePlot(int pointsPerMove)
        {
            // A negative time unit is no override, so the plot picks it from the moves.
            return this.GeneratePlot(pointsPerMove, (TimeUnit)(-1));
        }

        /// <summary>
        /// Generates the plot for this particular sequence data.  If this sequence data is
        /// the primary axis, it will generate the plot for both the primary and stacked axes, in that order.
        /// </summary>
        /// <param name="pointsPerMove"></param>
        /// <returns></returns>
        public abstract MotorSizerPlotData GeneratePlot(int pointsPerMove, TimeUnit timeUnit);

        /// <summary>
        /// Moves are what makes up a sequence.
        /// </summary>
        /// <param name="moveData"></param>
        public abstract void AddMove(MoveData moveData);

        /// <summary>
        /// With AddMove, this is the abstract hook through which derived types keep their move
        /// nodes. FromXml calls AddMove for each restored move.
        /// </summary>
        public abstract void RemoveMove(MoveData moveData);

        /// <summary>
        /// Specialized sub objects and the data inside of them.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override XmlElement ToXml(XmlElement parent)
        {
            // New nodes are created through the document that owns parent, because an XmlDocument
            // accepts only nodes it created itself.
            XmlDocument parentDoc = parent.OwnerDocument;
            // The base writes the node's own data and returns the element for this sequence. The
            // id attribute, the StackedAxis element and the moves are then added to that element.
            XmlElement xmlMe = base.ToXml(parent);
            
            XmlAttribute id = parentDoc.CreateAttribute("id");
            xmlMe.Attributes.Append(id);
            // The id is written as a plain decimal long, which FromXml parses back with
            // Convert.ToInt64.
            id.Value = this.id.ToString();

            // The element is written even when nothing is stacked, so every saved sequence carries
            // one.
            XmlElement stackedAxis = parentDoc.CreateElement("StackedAxis");
            xmlMe.AppendChild(stackedAxis);
            // Stores the partner's id, not the partner itself. For an unstacked sequence this is
            // whatever id None carries. FromXml reads it back into stackedAxisId, and
            // SetStackedAxis matches it against sibling ids.
            stackedAxis.InnerText = this.StackedAxis.Id.ToString();

            foreach (MoveData moveData in this.Nodes)
            {
                // Each move writes itself under this element. FromXml expects each move element to
                // be named after its MoveData type so that it can rebuild the move by name.
                moveData.ToXml(xmlMe);
            }

            return xmlMe;
        }

        public override void FromXml(XmlElement from, Motors motorDataSet)
        {
            // The base reads its own data first. The id, the stacked-axis id and the moves are
            // then read from the same element.
            base.FromXml(from, motorDataSet);

            try
            {
                // A missing id attribute makes the indexer return null and the access throw. Text
                // that cannot be parsed, or a value too large for a long, also throws. The catch
                // covers all of these and stores -1, which cannot equal a positive tick-based id
                // from the constructor.
                this.id = Convert.ToInt64(from.Attributes["id"].InnerText);
            }
            catch
            {
                //if it doesn't exist, add something
                this.id = -1;
            }

            try
            {
                // from["StackedAxis"] returns the first child element with that name, or null when
                // there is none. A missing element or bad text leaves 0, which SetStackedAxis
                // treats as no stacked axis.
                this.stackedAxisId = Convert.ToInt64(from["StackedAxis"].InnerText);
            }
            catch
            {
                this.stackedAxisId = 0;
            }

            // The foreach casts every child node to XmlElement, so the element must hold only
            // element children; a text or comment node would throw InvalidCastException. The
            // StackedAxis element and other non-move children pass this cast and are then skipped
            // by the name test.
            foreach (XmlElement moveElement in from.ChildNodes)
            {
                // The suffix test is case-sensitive, so an element whose name ends in a
                // differently cased form is not treated as a move.
                if (moveElement.Name.EndsWith("MoveData"))
                {
                    // The type is resolved from the element name within the Garvaren.MotorSizer
                    // namespace. Passing false makes an unknown name return null, so that move is
                    // skipped instead of failing the whole load. For example, an element named
                    // "LinearMoveData" resolves to Garvaren.MotorSizer.LinearMoveData.
                    Type t = Type.GetType("Garvaren.MotorSizer." + moveElement.Name, false);
                    if (t != null)
                    {
                        // The type needs a public parameterless constructor. Otherwise
                        // GetConstructor returns null and the Invoke call throws. The cast then
                        // requires the resolved type to derive from MoveData.
                        MoveData md = (MoveData)t.GetConstructor(Type.EmptyTypes).Invoke(null);
                        // The move reads its own data before it is added, so AddMove receives a
                        // fully loaded move.
                        md.FromXml(moveElement, motorDataSet);
                        // Moves are added one at a time in document order through the virtual
                        // AddMove, so derived types apply their own handling to each one.
                        AddMove(md);
                    }
                }
            }
        }

        /// <summary>
        /// MotorSequenceData objects can stack each other.  This sets the stacked stage to the SequenceData object parent.
        /// </summary>
        internal void SetStackedAxis()
        {
            // Call this only after every sequence in the project is loaded, because the partner is
            // found among the siblings by id. The parent must be a ProjectData or the cast throws.
            // When the stored id is 0 nothing is looked up, and StackedAxis keeps its value.
            if (this.stackedAxisId != 0)
            {
                //get the parent node of this type
                foreach (SequenceData sd in ((ProjectData)(this.Parent)).Sequences)
                {
                    // Every sibling is checked, including this sequence itself. Each match assigns
                    // in turn, so if several share the id, a storing setter keeps the last one in
                    // Sequences order. With no match, StackedAxis is left unchanged.
                    if (sd.Id == this.stackedAxisId)
                    {
                        this.StackedAxis = sd;
                    }
                }
            }
        }

        /// <summary>
        /// Attempt to find the stage. If not found, doesn't return null. Sets replacedStageInformation to the
        /// reason why the stage was replaced, or null if the stage was not replaced.
        /// </summary>
        /// <returns></returns>
        public Motors.LinearStageRow FindLinearStage(Motors motorDataSet, string stageName)
        {
            // Resolution runs in three steps, each only if the one before found nothing: exact
            // name, one-level alias, then the first table row. For example, a retired name whose
            // alias target exists in the table returns that row. StageReplaced becomes true, and
            // ReplacedStageInformation holds the shared alias entry.
            Motors.LinearStageRow sr = motorDataSet.LinearStage.FindByName(stageName);
            if (sr != null)
            {
                this.StageReplaced = false;
                // An exact match clears the record to null, not to an empty entry, so
                // ReplacedStageInformation then returns null.
                this.replacedStageInformation = null;
                return sr;
            }

            // The alias target is looked up directly and never passed through the alias table
            // again. An alias pointing at another retired name resolves only if that name is still
            // in the table.
            if (SequenceData.stageNameAliases.ContainsKey(stageName))
            {
                sr = motorDataSet.LinearStage.FindByName(SequenceData.stageNameAliases[stageName].ReplacementItemName);
                // This is the shared dictionary entry itself. Changing it through
                // ReplacedStageInformation would change it for every sequence that uses the same
                // alias.
                this.replacedStageInformation = SequenceData.stageNameAliases[stageName];
            }

            // Reached when no alias exists and also when the alias target is missing from the
            // table; in that second case the alias record set above is overwritten. For example,
            // name "Q" with no alias and row 0 named "R" yields "Q was not found. The selection
            // has been changed to R." The table must hold at least one row, since position 0 is
            // taken without a check.
            if (sr == null)
            {
                sr = motorDataSet.LinearStage[0];
                this.replacedStageInformation = new ReplacedItemInformation(stageName, sr.Name, ReplacementReason.NotFound);
            }

            // StageReplaced is true for both the alias result and the fallback result.
            // ReplacedStageInformation.Reason tells them apart.
            this.StageReplaced = true;
            return sr;
        }

        /// <summary>
        /// Attempt to find the stage. If not found, doesn't return null. Sets replacedStageInformation to the
        /// reason why the stage was replaced, or null if the stage was not replaced.
        /// </summary>
        /// <returns></returns>
        public Motors.RotaryStageRow FindRotaryStage(Motors motorDataSet, string stageName)
        {
            // Same three steps as FindLinearStage, run against the rotary stage table with the
            // same shared stage alias table. An alias whose target exists only as a linear stage
            // therefore falls through to the first rotary row.
            Motors.RotaryStageRow sr = motorDataSet.RotaryStage.FindByName(stageName);
            if (sr != null)
            {
                this.StageReplaced = false;
                this.replacedStageInformation = null;
                return sr;
            }

            if (SequenceData.stageNameAliases.ContainsKey(stageName))
            {
                sr = motorDataSet.RotaryStage.FindByName(SequenceData.stageNameAliases[stageName].ReplacementItemName);
                this.replacedStageInformation = SequenceData.stageNameAliases[stageName];
            }

            if (sr == null)
            {
                sr = motorDataSet.RotaryStage[0];
                this.replacedStageInformation = new ReplacedItemInformation(stageName, sr.Name, ReplacementReason.NotFound);
            }

            this.StageReplaced = true;
            return sr;
        }

        /// <summary>
        /// Attempt to find the stage. If not found, doesn't return null. Sets replacedStageInformation to the
        /// reason why the stage was replaced, or null if the stage was not replaced.
        /// </summary>
        /// <returns></returns>
        public Motors.BallScrewStageRow FindBallScrewStage(Motors motorDataSet, string stageName)
        {
            // Same three steps as FindLinearStage, run against the ball-screw stage table. The
            // result depends on that table's row order whenever the fallback is used.
            Motors.BallScrewStageRow sr = motorDataSet.BallScrewStage.FindByName(stageName);
            if (sr != null)
            {
                this.StageReplaced = false;
                this.replacedStageInformation = null;
                return sr;
            }

            if (SequenceData.stageNameAliases.ContainsKey(stageName))
            {
                sr = motorDataSet.BallScrewStage.FindByName(SequenceData.stageNameAliases[stageName].ReplacementItemName);
                this.replacedStageInformation = SequenceData.stageNameAliases[stageName];
            }

            if (sr == null)
            {
                sr = motorDataSet.BallScrewStage[0];
                this.replacedStageInformation = new ReplacedItemInformation(stageName, sr.Name, ReplacementReason.NotFound);
            }

            this.StageReplaced = true;
            return sr;
        }
        
        /// <summary>
        /// Attempt to find the motor. If not found, doesn't return null. Sets replacedMotorInformation to the
        /// reason why the motor was replaced, or null if the motor was not replaced.
        /// </summary>
        /// <returns></returns>
        public Motors.LinearRow FindLinearMotor(Motors motorDataSet, string motorName)
        {
            // Motor counterpart of the stage lookups. It runs the same three steps against the
            // linear motor table using the motor alias table, and it writes MotorReplaced and
            // replacedMotorInformation while leaving the stage state as it is.
            Motors.LinearRow mr = motorDataSet.Linear.FindByName(motorName);
            if (mr != null)
            {
                this.MotorReplaced = false;
                // As with stages, the record becomes null after an exact match, so
                // ReplacedMotorInformation can return null.
                this.replacedMotorInformation = null;
                return mr;
            }

            if (SequenceData.motorNameAliases.ContainsKey(motorName))
            {
                mr = motorDataSet.Linear.FindByName(SequenceData.motorNameAliases[motorName].ReplacementItemName);
                this.replacedMotorInformation = SequenceData.motorNameAliases[motorName];
            }

            if (mr == null)
            {
                // The fallback record is new on each call, unlike alias records, so it belongs to
                // this sequence alone. Its ReplacementItemName is the name of the first row.
                mr = motorDataSet.Linear[0];
                this.replacedMotorInformation = new ReplacedItemInformation(motorName, mr.Name, ReplacementReason.NotFound);
            }

            this.MotorReplaced = true;
            return mr;
        }

        /// <summary>
        /// Attempt to find the motor. If not found, doesn't return null. Sets replacedMotorInformation to the
        /// reason why the motor was replaced, or null if the motor was not replaced.
        /// </summary>
        /// <returns></returns>
        public Motors.RotaryRow FindRotaryMotor(Motors motorDataSet, string motorName)
        {
            // Same three steps as FindLinearMotor, run against the rotary motor table with the
            // same motor alias table.
            Motors.RotaryRow mr = motorDataSet.Rotary.FindByName(motorName);
            if (mr != null)
            {
                this.MotorReplaced = false;
                this.replacedMotorInformation = null;
                return mr;
            }

            if (SequenceData.motorNameAliases.ContainsKey(motorName))
            {
                mr = motorDataSet.Rotary.FindByName(SequenceData.motorNameAliases[motorName].ReplacementItemName);
                this.replacedMotorInformation = SequenceData.motorNameAliases[motorName];
            }

            if (mr == null)
            {
                mr = motorDataSet.Rotary[0];
                this.replacedMotorInformation = new ReplacedItemInformation(motorName, mr.Name, ReplacementReason.NotFound);
            }

            this.MotorReplaced = true;
            this.OnPropertyChanged(new PropertyChangedEventArgs("MotorReplaced"));
            return mr;
        }

        /// <summary>
        /// Returns true if this motor is valid for this move.
        /// </summary>
        /// <param name="motor"></param>
        /// <returns></returns>
        public abstract bool ValidateMotor(MotorData motor);
        #endregion
    }
}
