namespace Prirofen.JsonRpc
{
    /// <summary>
    /// A handler that takes its payload as JSON text.
    /// </summary>
    public interface IJsonRpcContainer
    {
        void Invoke(string data);
    }
}
