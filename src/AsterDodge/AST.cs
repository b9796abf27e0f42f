using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AsterDodge
{
    /*
     * An AST is an asteroid object..
     * These get created by the Enemies class...
     * AST has Sprite that handles pos & scale & movement
     */
    public class AST
    {
        public int astType;         // one of ASTTYPE_GRAYSMML etc
        public bool astHitAlready;  // set if hit collision already... no more hits fer uz
        public int dmg;             // if hits player until he moves
        public int spd;             // speed in pixels per second
        public Sprite sprite;       // the object drawn...
        // ctor provides all the params
        public AST()
        {
            astType = -1;
            astHitAlready = false;
            dmg = -1;
            spd = 0;
            sprite = null;
        }
        /// <summary>
        /// aXBuffer and aYBuffer are taken but not stored. The collision buffers reach the asteroid
        /// through the Sprite.
        /// </summary>
        public AST(int aType, bool aHit, int aDmg, int aSpd, Sprite aSprite,
            int aXBuffer, int aYBuffer = 0 )
        {
            astType = aType;
            astHitAlready = aHit;
            dmg = aDmg;
            spd = aSpd;
            sprite = aSprite;
        }
        /// <summary>
        /// Every field but the sprite is copied directly. The sprite goes through Sprite.Copy
        /// rather than sharing the reference.
        /// </summary>
        public AST(AST from)
        {
            astType = from.astType;
            astHitAlready = from.astHitAlready;
            dmg = from.dmg;
            spd = from.spd;
            sprite = Sprite.Copy(from.sprite);
        }
        // Sigh; memberwiseClone did work but with *8 speeds n such
        public static AST Copy( AST a )
        {
            // MemberwiseClone copies the value fields. The sprite reference is then replaced with
            // a new Sprite, so the copy does not move the original's sprite.
            AST copy = (AST)a.MemberwiseClone();
            copy.sprite = new Sprite(a.sprite);
            return copy;
        }
        // save info
        public override string ToString()
        {
            // Needs a non-null sprite, which an AST from the default constructor does not have.
            return "astType=" + astType + ", hit=" + astHitAlready + ", dmg=" +
                dmg + ", spd=" + spd + ", sprite=(" + sprite.ToString() +  ")";
        }
        public void Logit(string hdr )
        {
            MyLibrary.MyLog.WriteLine(hdr + " " + ToString());
        }
        // apply the sprite Funcs
        public static bool TooClose(AST a1, AST a2)
        {
            // A missing asteroid on either side counts as not too close.
            if (a1 == null || a2 == null)
            {
                MyLibrary.MyLog.WriteLine("AST.TooClose: at least 1 arg is null, returning false!");
                return false;
            }
            return (Sprite.TooClose(a1.sprite, a2.sprite, new Vector2(10f, 20f)));
        }
        public bool Hit( Rectangle aRiskArea )
        {
            // Once an asteroid has hit, it reports no further hits, so it deals its damage only
            // once.
            if (astHitAlready) return false;

            return sprite.HitArea.Intersects(aRiskArea);
        }
        public Rectangle GetHitArea()
        {
            return sprite.HitArea;
        }
    }
}
