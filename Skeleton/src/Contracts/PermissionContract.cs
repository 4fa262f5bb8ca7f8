/*
 * A node in a permission tree whose effective HasPermit comes from its own Allow and Deny flags
 * or, when neither is set, from its ancestor, and each change pushes the result down to every
 * successor. Allow and Deny exclude each other, so setting one to true clears the other. Each
 * change raises PropertyChanged for the flag and for HasPermit, so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    /// <summary>
    /// A permission to access a read, update or delete operation for a document in the database
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name="Permission")]
    public class PermissionContract : INotifyPropertyChanged
    {
        List<PermissionContract> successors;
        bool allow;
        bool deny;
        /// <summary>
        /// The parent sets this through NotifyHasPermit rather than through serialization, and it
        /// only matters when this node has neither Allow nor Deny.
        /// </summary>
        bool ancestorHasPermit;

        [DataMember(Order=0, IsRequired=true)]
        public Guid PermissionID { get; set; }

        [DataMember(Order=1, EmitDefaultValue=false)]
        public bool Allow
        {
            get
            {
                return allow;
            }
            set
            {
                    allow = value;
                
					// Setting Allow to true runs the Deny setter, which raises its own events and
					// propagates before Allow's events fire; assigning false to Deny does not call
					// back into Allow, so the recursion stops there.
					if (allow)
					{
						Deny = false;
					}

                OnPropertyChanged("Allow");
                NotifyHasPermit();
            }
        }

        [DataMember(Order=2, EmitDefaultValue=false)]
        public bool Deny
        {
            get
            {
                return deny;
            }
            set
            {
                    deny = value;
                
					if (deny)
					{
						Allow = false;
					}

                OnPropertyChanged("Deny");
                NotifyHasPermit();
            }
        }

        [DataMember(Order = 3, EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Order = 4, EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Order=5, EmitDefaultValue=false)]
        public List<PermissionContract> Successors
        {
            get
            {
                // The list is created on first read so NotifyHasPermit can iterate without a null
                // check; a list given to the setter gets no ancestor value until a later change
                // triggers propagation.
                if (successors == null)
                {
                    successors = new List<PermissionContract>();
                }
                return successors;
            }
            set
            {
                successors = value;
            }
        }

        [IgnoreDataMember]
        public string DisplayName
        {
            get
            {
                return Name ?? PermissionID.ToString();
            }
        }

        [IgnoreDataMember]
        public bool AncestorHasPermit
        {
            get
            {
                return ancestorHasPermit;
            }
            set
            {
                    ancestorHasPermit = value;

                NotifyHasPermit();
            }
        }

        [IgnoreDataMember]
        public bool HasPermit
        {
            get
            {
                // Deny wins over Allow, and Allow over the inherited value: with a parent set to
                // Allow and a child with no flags, the child gets true, while Deny on the child
                // gives false to it and to its successors.
                if (Deny)
                {
                    return false;
                }
                else if(Allow)
                {
                    return true;
                }
                else
                    return AncestorHasPermit;
            }
        }

        private void NotifyHasPermit()
        {
            foreach (PermissionContract p in Successors)
            {
                p.AncestorHasPermit = this.HasPermit;
            }
            OnPropertyChanged("HasPermit");
        }

        #region INotifyPropertyChanged Nested

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) 
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion
    }
}
