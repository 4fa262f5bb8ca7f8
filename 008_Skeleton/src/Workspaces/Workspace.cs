namespace Skeleton.Workspaces
{
    public delegate bool CommandCanExecuteMethod();
    public delegate void CommandExecuteMethod();
}
