namespace Skeleton.Workspaces
{
    public enum WorkspaceAround
    {
        /// <summary>
        /// Nyní je zobrazen
        /// </summary>
        Visible,
        /// <summary>
        /// Probíhá proces před skrytím
        /// </summary>
        Hiding,
        /// <summary>
        ///Je skrÝt
        /// </summary>
        Hide,
        /// <summary>
        /// Zobrazen uprostřed
        /// </summary>
        Center
    }
}
