
/*
 * Callback signatures for message-inspection events and for server replies, untyped or with typed
 * data.
 */
namespace Skeleton.Service
{
    public delegate void PostMessageEventHandler(object sender, PostMessageEventArgs e);
    public delegate void RequestCallback(RequestCallbackArgument c);
    public delegate void RequestCallback<T>(RequestCallbackArgument<T> c);
}
