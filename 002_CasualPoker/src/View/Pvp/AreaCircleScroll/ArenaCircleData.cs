/*
 * Wraps one Arena so it can be passed to the circle scroll as item data.
 */
using CasualPoker.Model.Arenas;
using CircleScroll;

namespace CasualPoker.View.Pvp.AreaCircleScroll
{
    public class ArenaCircleData : ICircleScrollData
    {
        public readonly Arena arena;

        public ArenaCircleData(Arena a)
        {
            arena = a;
        }
    }
}
