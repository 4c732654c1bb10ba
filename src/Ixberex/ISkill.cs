namespace Ixberex
{
    /// <summary>
    /// A skill as its releaser sees it.
    /// </summary>
    public interface ISkill
    {
    }
}
