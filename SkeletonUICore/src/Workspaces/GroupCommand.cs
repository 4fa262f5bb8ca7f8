using System;
using System.Collections.Generic;

namespace Skeleton.Workspaces {
    /// <summary>
    /// Skupina příkazů
    /// </summary>
    public sealed class GroupCommand {
        /// <summary>
        /// Název skupiny
        /// </summary>
        public String GroupName { get; set; }
        /// <summary>
        /// Příkazy
        /// </summary>
        public List<RelayCommand> Commands { get; set; }
    }
}
