/*
 * Graphics node that passes null to its base; Draw paints nothing.
 */
namespace Ralnovan.Core.Gfx
{
    public class Scene : GraphicsNode
    {
        public Scene()
            : base(null)
        {

        }

        public override void Draw()
        {
            
        }
    }
}
