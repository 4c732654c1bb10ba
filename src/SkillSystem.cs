/*
 * Game-specific skill system that adds nothing to AbstractSkillSystem's behaviour.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class SkillSystem : AbstractSkillSystem
    {
        
    }
}
