namespace Ixberex
{
    /// <summary>
    /// One step of an AbstractStartProcess: OnBegin once, then OnExecute once a frame until the
    /// node sets isFinish.
    /// </summary>
    public class ExecuteNode
    {
        public bool isFinish { get; protected set; }

        public virtual void OnBegin()
        {
        }

        public virtual void OnExecute()
        {
        }
    }
}
