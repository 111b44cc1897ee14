/*
 * Base for the application's tree nodes: each is a tree node whose displayed Text doubles as its
 * Name, and which also behaves as a component that can notify listeners of property changes and of
 * disposal. Derived nodes save to and load from project XML through Utilities via ToXml and
 * FromXml. CopyTo uses reflection to copy a node's comment and its unit-bearing values into
 * another node of exactly the same type.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;
using System.Xml;
using System.Reflection;

namespace Garvaren.MotorSizer
{
    public abstract class MotorSizerTreeNode : UltraTreeNode, IComponent, INotifyPropertyChanged
    {
        private string comment = string.Empty;

        private ISite site;

        /// <summary>
        /// Exposed only through a read-only property, so only derived classes can set it.
        /// </summary>
        protected MovementType movementType;
        
        #region ctor/dtor

        public MotorSizerTreeNode() : this(string.Empty)
        {
        }

        public MotorSizerTreeNode(string name)
        {
            this.Text = name;
        }

        #endregion

        #region IComponent Members

        ISite IComponent.Site
        {
            get
            {
                return this.site;
            }
            set
            {
                this.site = value;
            }
        }

        #endregion

        #region Properties

        public MovementType MovementType
        {
            get { return this.movementType; }
        }

        public string Name
        {
            get
            {
                return Text;
            }
            set
            {
                // Name and Text are the same value, so renaming also changes the label shown in
                // the tree; the notification fires even when the new name equals the old one.
                Text = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        public string Comment
        {
            get
            {
                return this.comment;
            }
            // Unlike Name, changing Comment raises no PropertyChanged notification.
            set
            {
                this.comment = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// This is fired if the object is disposed.
        /// </summary>
        event EventHandler IComponent.Disposed
        {
            add
            {
                disposed += value;
            }

            remove
            {
                disposed -= value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        #region Public methods

        /// <summary>
        /// Only notifies Disposed subscribers and releases nothing itself; each call raises the
        /// event again.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (disposed != null)
                disposed(this, new EventArgs());
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// This creates the xmlElement required to save the node to a project file.
        /// </summary>
        public virtual XmlElement ToXml(XmlElement parent)
        {
            return Utilities.ToXml(this, parent);
        }

        /// <summary>
        /// This restores the class from the XML element.
        /// </summary>
        public virtual void FromXml(XmlElement from, Motors motorDataSet)
        {
            Utilities.FromXml(from, this);
        }

        #region Private Vars

        private EventHandler disposed;

        #endregion

        public virtual void CopyTo(MotorSizerTreeNode destination)
        {
            // Requires an exact runtime type match, so even a base-type node cannot be copied into
            // a derived-type node.
            if (this.GetType() != destination.GetType())
                throw new ArgumentException("Destination node must be same type as source.", "destination");
            
            destination.Comment = this.comment;
            
            // DeclaredOnly limits this to properties declared on the runtime type itself, so
            // properties from intermediate base classes, and Name, are not copied.
            foreach (PropertyInfo pi in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Matches interfaces by full name; only property types that implement
                // IUnitableEmptiableWithEvents qualify.
                Type[] interfaceList = pi.PropertyType.FindInterfaces(delegate(Type t, object interfaceType)
                                        {
                                            return t.FullName.Equals((interfaceType as Type).FullName);
                                        }, typeof(IUnitableEmptiableWithEvents));
                if (interfaceList.Length > 0)
                {
                    IUnitableEmptiableWithEvents ubSource = (IUnitableEmptiableWithEvents)pi.GetValue(this, null);
                    IUnitableEmptiableWithEvents ubDestination = (IUnitableEmptiableWithEvents)pi.GetValue(destination, null);
                    // Writes into the destination's existing value objects rather than replacing
                    // them, so handlers already attached to those objects stay attached.
                    ubDestination.BaseValue = ubSource.BaseValue;
                    ubDestination.Unit = ubSource.Unit;
                }
            }
        }
    }
}
