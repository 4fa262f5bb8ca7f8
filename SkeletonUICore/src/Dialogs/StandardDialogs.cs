namespace Skeleton.Dialogs {
    public static class StandardDialogs {
        /// <summary>
        /// Informační dialog s informací o načítání
        /// </summary>
        public static InfoDialog LoadinInfo { get { return new InfoDialog("Čekej\nProbíhá načítání!") { Animated = true }; } }
        /// <summary>
        /// Informační dialog s oznámením o zpracování požadavku
        /// </summary>
        public static InfoDialog ProcessingInfo { get { return new InfoDialog("Čekej\nProbíhá zpracování požadavku!") { Animated = true }; } }
    }
}
