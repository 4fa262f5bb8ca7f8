using System.ComponentModel;
using System.Reflection;

namespace Skeleton.Workspaces {
    /// <summary>
    /// Základ modelů pohledů: oznamuje změny vlastností a inicializuje se
    /// </summary>
    public abstract class WorkspaceBase : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Provede inicializaci
        /// </summary>
        public void Initialize() {
            OnInitialize();
        }
        protected virtual void OnInitialize() {
        }
        protected void OnPropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Oznámí změnu vlastnosti, jejíž setter (set_Název) právě běží
        /// </summary>
        protected void OnPropertyChanged(MethodBase setter) {
            OnPropertyChanged(setter.Name.StartsWith("set_") ? setter.Name.Substring(4) : setter.Name);
        }
    }
}
