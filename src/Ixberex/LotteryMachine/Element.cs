using UnityEngine;

namespace Ixberex.LotteryMachine
{
    /// <summary>
    /// A pooled element of the lottery machine (SkillBlock is one).
    /// </summary>
    public class Element : MonoBehaviour
    {
    }
}
