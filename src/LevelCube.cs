/*
 * Stores one level cube's position in a public Vector3 field, which the constructor copies in and
 * callers can overwrite at any time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GunSlinger
{
    public class LevelCube
    {
        public Vector3 Coord;

        public LevelCube(Vector3 Coord1)
        {
            Coord = Coord1;
        }
    }
}
