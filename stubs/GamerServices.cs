// Stand-in: XNA 3.1's GamerServices namespace, which MonoGame lacks. The game names it in its
// using lines and calls nothing in it.
namespace Microsoft.Xna.Framework.GamerServices
{
}
