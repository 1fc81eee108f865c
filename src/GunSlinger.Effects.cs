/*
 * Draws the per-frame bandit visuals of the game: it configures the skinned effects of the two
 * bandit models, then poses and draws each visible bandit and its hat. It also places textured
 * quads facing the camera for muzzle flashes, blood splashes, the player's own blood and floating
 * score digits. The drawing reads shared game state: view, projection, the player's world matrix,
 * camera angles, the Bandites array, the arrHat table and the Squeres grid. Per-bandit countdowns
 * (TimeToShoot, TimeToShowBlood, TimeToShowScores) and timeShowPlayerBlood are stepped down inside
 * these draw calls, so each call advances those effects by one step. Bandits_MuzzleFlash is the
 * entry for flashes and blood, and Draw_Band_Text must set the shared effects before any bandit
 * mesh is drawn.
 */
#region Using directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;
using SkinnedModel;
using EasyStorage;

#endregion

namespace GunSlinger
{
    public partial class GunSlinger : Game
    {
        /// <summary>
        /// Sets camera and lighting on every effect of both skinned models, then walks arrHat rows
        /// from MinCoord up to but not including MaxCoord. Column 0 of each row indexes Bandites,
        /// column 2 holds a hat height in tenths and a positive column 3 means a hat is drawn.
        /// </summary>
        private void Draw_Band_Text(int MinCoord, int MaxCoord, int sk)
        {
            // A model's effects are shared by every bandit drawn with it, so view, projection and
            // lighting are set once here; the per-bandit draw then changes only the bones and
            // texture.
            foreach (ModelMesh mesh in Cowboy_NoFoot.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                    skinnedEffect.View = view;
                    skinnedEffect.Projection = projection;

                    // EnableDefaultLighting sets its own ambient color, so the white ambient and
                    // emissive values must be assigned after it or they would be overwritten.
                    skinnedEffect.EnableDefaultLighting();
                    skinnedEffect.EmissiveColor = Color.White.ToVector3();

                    skinnedEffect.SpecularPower = 15.0f;
                    skinnedEffect.AmbientLightColor = Color.White.ToVector3();
                    skinnedEffect.SpecularColor = new Vector3(0.25f);
                    skinnedEffect.SpecularPower = 16;
                }
            }
            foreach (ModelMesh mesh in BanditModel.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                    skinnedEffect.View = view;
                    skinnedEffect.Projection = projection;

                    skinnedEffect.EnableDefaultLighting();
                    skinnedEffect.EmissiveColor = Color.White.ToVector3();

                    skinnedEffect.SpecularPower = 15.0f;
                    skinnedEffect.AmbientLightColor = Color.White.ToVector3();
                    skinnedEffect.SpecularColor = new Vector3(0.25f);
                    skinnedEffect.SpecularPower = 16;
                }
            }

            // RotationX is declared outside the loop, so a bandit whose Direction is not 1 to 4
            // keeps the previous hat's rotation, or 0 for the first hat.
            float RotationX = 0;
            // NumHats counts the hats drawn in this call. The first goes through Draw_Model with
            // the Hat model and later ones through Draw_Model_hat.
            NumHats = 0;
            for (int i = MinCoord; i < MaxCoord; i++)
            {                
                // Only bandits that are both shown and updated are drawn. numBandits is not reset
                // here, so it keeps adding across calls.
                if (Bandites[arrHat[i, 0]].IsShown && Bandites[arrHat[i, 0]].IsUpdated)
                {
                    Bandits_Draw_New_one(Bandites[arrHat[i, 0]]);
                    numBandits++;
                }

                // The hat test is separate from the body test above, so a hat row with a positive
                // column 3 is drawn even when its bandit's body is not.
                if (arrHat[i, 3] > 0)
                {
                    float HatPositionY = 0;
                    // Example: arrHat[i, 2] = 50 gives a hat height of 5 + 1.8 = 6.8 for type 3,
                    // and 5 - 3.1 = 1.9 for any other type.
                    if (Bandites[arrHat[i, 0]].BanditType == 3)
                        HatPositionY = arrHat[i, 2] / 10.0f + 1.8f;
                    else
                        HatPositionY = arrHat[i, 2] / 10.0f - 3.1f;
                    // Direction 1 maps to 3.2, 2 to 0, 3 to -1.6 and 4 to 1.6 as the hat's first
                    // rotation argument.
                    if (Bandites[arrHat[i, 0]].Direction == 1)
                        RotationX = 3.2f;
                    if (Bandites[arrHat[i, 0]].Direction == 2)
                        RotationX = 0;
                    if (Bandites[arrHat[i, 0]].Direction == 3)
                        RotationX = -1.6f;
                    if (Bandites[arrHat[i, 0]].Direction == 4)
                        RotationX = 1.6f;

                    // The hat is placed at the bandit's OpenX/OpenZ, not its PosX/PosZ, with scale
                    // 1.2.
                    if (NumHats < 1)
                        Draw_Model(Hat, RotationX, 1.2f, new Vector3(Bandites[arrHat[i, 0]].OpenX, HatPositionY, Bandites[arrHat[i, 0]].OpenZ));
                    else
                        Draw_Model_hat(RotationX, 1.2f, new Vector3(Bandites[arrHat[i, 0]].OpenX, HatPositionY, Bandites[arrHat[i, 0]].OpenZ));
                    NumHats++;
                }
            }
        }

        /// <summary>
        /// Applies the same camera and lighting setup to both skinned models and also chooses a
        /// shared skin texture from sk. Values 1 to 5 pick cowboy1 to cowboy5; any other value
        /// leaves the texture as it was.
        /// </summary>
        private void Draw_Band_Text1(int MinCoord, int MaxCoord, int sk)
        {
            foreach (ModelMesh mesh in Cowboy_NoFoot.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                    skinnedEffect.View = view;
                    skinnedEffect.Projection = projection;

                    skinnedEffect.EnableDefaultLighting();
                    skinnedEffect.EmissiveColor = Color.White.ToVector3();

                    skinnedEffect.SpecularPower = 15.0f;
                    skinnedEffect.AmbientLightColor = Color.White.ToVector3();
                    skinnedEffect.SpecularColor = new Vector3(0.25f);
                    skinnedEffect.SpecularPower = 16;

                    if (sk == 1)
                        skinnedEffect.Texture = cowboy1;
                    if (sk == 2)
                        skinnedEffect.Texture = cowboy2;
                    if (sk == 3)
                        skinnedEffect.Texture = cowboy3;
                    if (sk == 4)
                        skinnedEffect.Texture = cowboy4;
                    if (sk == 5)
                        skinnedEffect.Texture = cowboy5;
                }
            }
            foreach (ModelMesh mesh in BanditModel.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                    skinnedEffect.View = view;
                    skinnedEffect.Projection = projection;

                    skinnedEffect.EnableDefaultLighting();
                    skinnedEffect.EmissiveColor = Color.White.ToVector3();

                    skinnedEffect.SpecularPower = 15.0f;
                    skinnedEffect.AmbientLightColor = Color.White.ToVector3();
                    skinnedEffect.SpecularColor = new Vector3(0.25f);
                    skinnedEffect.SpecularPower = 16;

                    if (sk == 1)
                        skinnedEffect.Texture = cowboy1;
                    if (sk == 2)
                        skinnedEffect.Texture = cowboy2;
                    if (sk == 3)
                        skinnedEffect.Texture = cowboy3;
                    if (sk == 4)
                        skinnedEffect.Texture = cowboy4;
                    if (sk == 5)
                        skinnedEffect.Texture = cowboy5;
                }

            }
        }

        /// <summary>
        /// Draws one bandit. A living bandit is turned to face the player and that angle is saved
        /// in RotationY, so a killed bandit stays frozen at the last angle it had while alive. Type
        /// 3 uses the Cowboy_NoFoot model and every other type uses BanditModel.
        /// </summary>
        private void Bandits_Draw_New_one(Bandit bm)
        {

            float playerAngle = 0;
            if (!bm.IsKilled)
            {
                // Only the XZ plane is used, so the facing angle ignores height differences
                // between the player and the bandit.
                Vector2 playerPositionXZ = new Vector2(world.Translation.X, world.Translation.Z);
                Vector2 modelPositionXZ = new Vector2(bm.PosX, bm.PosZ);
                playerAngle = (float)getAngle(modelPositionXZ, playerPositionXZ);
                bm.RotationY = playerAngle;
            }
            else
            {
                playerAngle = bm.RotationY;
            }

            // Bones come from this bandit's own animation player. They must be pushed into the
            // shared effects right before mesh.Draw, because the next bandit overwrites them.
            Matrix[] bones = bm.animationPlayer.GetSkinTransforms();
            // Order of the factors: a fixed -1.57 turn about X, then the facing yaw, a uniform
            // 1.14 scale and finally the move to the bandit's position. The result is stored on
            // the bandit as bm.world.
            Matrix w = Matrix.CreateRotationX(-1.57f) * Matrix.CreateRotationY(playerAngle) * Matrix.CreateScale(1.14f) * Matrix.CreateTranslation(bm.PosX, bm.PosY, bm.PosZ);
            bm.world = w;

            if (bm.BanditType == 3)
            {
                foreach (ModelMesh mesh in Cowboy_NoFoot.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                        skinnedEffect.SetBoneTransforms(bones);
                        // The texture is set on every draw because the effects are shared. A skin
                        // outside 1 to 5 keeps whatever texture the previously drawn bandit left.
                        if (bm.skin == 1)
                            skinnedEffect.Texture = cowboy1;
                        if (bm.skin == 2)
                            skinnedEffect.Texture = cowboy2;
                        if (bm.skin == 3)
                            skinnedEffect.Texture = cowboy3;
                        if (bm.skin == 4)
                            skinnedEffect.Texture = cowboy4;
                        if (bm.skin == 5)
                            skinnedEffect.Texture = cowboy5;
                    }
                    mesh.Draw();
                }
            }
            else
            {
                foreach (ModelMesh mesh in BanditModel.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                        skinnedEffect.SetBoneTransforms(bones);
                        if (bm.skin == 1)
                            skinnedEffect.Texture = cowboy1;
                        if (bm.skin == 2)
                            skinnedEffect.Texture = cowboy2;
                        if (bm.skin == 3)
                            skinnedEffect.Texture = cowboy3;
                        if (bm.skin == 4)
                            skinnedEffect.Texture = cowboy4;
                        if (bm.skin == 5)
                            skinnedEffect.Texture = cowboy5;
                    }
                    mesh.Draw();
                }
            }

        }

        /// <summary>
        /// Same pose and draw as Bandits_Draw_New_one, but no texture is assigned, so each mesh
        /// renders with whatever texture was last set on the shared effects, for example by
        /// Draw_Band_Text1.
        /// </summary>
        private void Bandits_Draw_New_one_1(Bandit bm)
        {
            float playerAngle = 0;
            if (!bm.IsKilled)
            {
                Vector2 playerPositionXZ = new Vector2(world.Translation.X, world.Translation.Z);
                Vector2 modelPositionXZ = new Vector2(bm.PosX, bm.PosZ);
                playerAngle = (float)getAngle(modelPositionXZ, playerPositionXZ);
                bm.RotationY = playerAngle;
            }
            else
            {
                playerAngle = bm.RotationY;
            }

            Matrix[] bones = bm.animationPlayer.GetSkinTransforms();
            Matrix w = Matrix.CreateRotationX(-1.57f) * Matrix.CreateRotationY(playerAngle) * Matrix.CreateScale(1.14f) * Matrix.CreateTranslation(bm.PosX, bm.PosY, bm.PosZ);
            bm.world = w;

            if (bm.BanditType == 3)
            {
                foreach (ModelMesh mesh in Cowboy_NoFoot.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                        skinnedEffect.SetBoneTransforms(bones);
                    }
                    mesh.Draw();
                }
            }
            else
            {
                foreach (ModelMesh mesh in BanditModel.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        SkinnedEffect skinnedEffect = (SkinnedEffect)currentEffect;
                        skinnedEffect.SetBoneTransforms(bones);
                    }
                    mesh.Draw();
                }
            }

        }

        /// <summary>
        /// Extends the line from the player through BanditShelter by the distance between a1 and
        /// the shelter, keeping a1's height. Example: player at (0,0), shelter at (10,0) and a1 at
        /// XZ (13,4) give Dist length 5 and v = (10,0) + (10,0)·5/10 = (15,0), so the result is
        /// (15, a1.Y, 0). If the player stands exactly on the shelter, v has length zero and the
        /// division yields NaN components.
        /// </summary>
        private Vector3 GetBanditPosition(Vector3 a1, Vector2 BanditShelter)
        {
            Vector2 left = new Vector2(a1.X, a1.Z);
            Vector2 pos = new Vector2(world.Translation.X, world.Translation.Z);
            Vector2 v = (BanditShelter - pos);
            Vector2 Dist = BanditShelter - left;
            v = v + v * Dist.Length() / v.Length();
            Vector2 ret = pos + v;
            return new Vector3(ret.X, a1.Y, ret.Y);
        }

        /// <summary>
        /// Computes the boss's two hand points 3 units above its base. The first is 1.5 units along
        /// (-cos, sin) of RotationY and the second is 2.7 units back the other way from the first.
        /// Example: RotationY = 0 gives (PosX - 1.5, PosY + 3, PosZ) and (PosX + 1.2, PosY + 3,
        /// PosZ).
        /// </summary>
        private void CalculateHandPositionBoss()
        {
            Vector3 position = new Vector3(boss.PosX, boss.PosY, boss.PosZ);
            float rcosX = 1.5f * (float)Math.Cos(boss.RotationY);
            float rsinZ = 1.5f * (float)Math.Sin(boss.RotationY);
            position = new Vector3(position.X - rcosX, boss.PosY + 3, position.Z + rsinZ);

            rcosX = 2.7f * (float)Math.Cos(boss.RotationY);
            rsinZ = 2.7f * (float)Math.Sin(boss.RotationY);
            Vector3 position2 = new Vector3(position.X + rcosX, boss.PosY + 3, position.Z - rsinZ);

            boss.handPosition = position;
            boss.handPosition2 = position2;
        }

        /// <summary>
        /// Example: RotationY = 0 puts the hand at (PosX - 0.5, PosY + 1.6, PosZ). Only
        /// handPosition is written, and muzzle flashes are drawn from it.
        /// </summary>
        private void CalculateHandPosition(Bandit bm)
        {
            Vector3 position = new Vector3(bm.PosX, bm.PosY, bm.PosZ);
            float rcosX = 0.5f * (float)Math.Cos(bm.RotationY);
            float rsinZ = 0.5f * (float)Math.Sin(bm.RotationY);
            position = new Vector3(position.X - rcosX, bm.PosY + 1.6f, position.Z + rsinZ);

            bm.handPosition = position;
        }

        /// <summary>
        /// Handles shots, scores and blood for the boss level's bandit list, one bandit at a time.
        /// </summary>
        private void BossBandits_MuzzleFlash()
        {
            foreach (Bandit bm in bossBandites)
            {
                if (bm.IsShoot)
                {
                    // A shot whose countdown has reached 1 is ended before the draw test below, so
                    // its flash is not drawn for that last count.
                    if (bm.TimeToShoot == 1)
                    {
                        bm.IsShoot = false;
                        bm.TimeToShoot = 0;
                    }
                }
                // The flash is hidden while PlayerHidding is set, but the shot itself still ends
                // as above.
                if (bm.IsShoot && !PlayerHidding)
                {
                    CalculateHandPosition(bm);
                    DrawBanditsMuzzleFlash(bm.handPosition, bm.RotationY, bm.TimeToShoot, bm.BanditType);
                }

                if (bm.IsKilled)
                {
                    // DrawScores runs for every killed bandit and steps its own score countdown
                    // down on each call.
                    DrawScores(bm);
                    // This reads the game-level TimeToShoot field, not the bandit's. While that
                    // field is nonzero, the blood countdown pauses instead of being skipped.
                    if (TimeToShoot == 0)
                    {
                        if (bm.TimeToShowBlood > 0)
                        {

                            DrawBanditsBlood(new Vector3(bm.PosX, bm.PosY, bm.PosZ), bm.RotationY, bm.TimeToShowBlood, bm.BanditType);
                            bm.TimeToShowBlood--;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Handles shots, scores and blood for bandits in the grid cells from MinVer to MaxVer and
        /// MinHor to MaxHor, both ranges inclusive. A cell whose slot 4 equals 1 is active, and its
        /// slots 0 and 1 give a half-open range of arrHat rows whose column 0 indexes Bandites. The
        /// per-bandit steps match BossBandits_MuzzleFlash, except that no PlayerHidding check is
        /// made here.
        /// </summary>
        private void DrawBanditsMuzzleShoot()
        {
            int coordBandStart, coordBandEnd;
            for (int i = MinVer; i <= MaxVer; i++)
            {
                for (int j = MinHor; j <= MaxHor; j++)
                {
                    if (Squeres[i, j, 4] == 1)
                    {
                        coordBandStart = Squeres[i, j, 0];
                        coordBandEnd = Squeres[i, j, 1];
                        for (int coords = coordBandStart; coords < coordBandEnd; coords++)
                        {
                            if (Bandites[arrHat[coords, 0]].IsShoot)
                            {
                                if (Bandites[arrHat[coords, 0]].TimeToShoot == 1)
                                {
                                    Bandites[arrHat[coords, 0]].IsShoot = false;
                                    Bandites[arrHat[coords, 0]].TimeToShoot = 0;
                                }
                            }
                            if (Bandites[arrHat[coords, 0]].IsShoot)
                            {
                                CalculateHandPosition(Bandites[arrHat[coords, 0]]);
                                DrawBanditsMuzzleFlash(Bandites[arrHat[coords, 0]].handPosition, Bandites[arrHat[coords, 0]].RotationY, Bandites[arrHat[coords, 0]].TimeToShoot, Bandites[arrHat[coords, 0]].BanditType);
                            }

                            if (Bandites[arrHat[coords, 0]].IsKilled)
                            {
                                DrawScores(Bandites[arrHat[coords, 0]]);
                                if (TimeToShoot == 0)
                                {
                                    if (Bandites[arrHat[coords, 0]].TimeToShowBlood > 0)
                                    {
                                        DrawBanditsBlood(new Vector3(Bandites[arrHat[coords, 0]].PosX, Bandites[arrHat[coords, 0]].PosY, Bandites[arrHat[coords, 0]].PosZ), Bandites[arrHat[coords, 0]].RotationY, Bandites[arrHat[coords, 0]].TimeToShowBlood, Bandites[arrHat[coords, 0]].BanditType);
                                        Bandites[arrHat[coords, 0]].TimeToShowBlood--;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same per-bandit shot, score and blood steps, applied to every entry of Bandites
        /// regardless of grid cell. A bandit's flash shows even while the player is hiding.
        /// </summary>
        private void DrawBanditsMuzzleShoot_old()
        {
            foreach (Bandit bm in Bandites)
            {

                if (bm.IsShoot)
                {
                    if (bm.TimeToShoot == 1)
                    {
                        bm.IsShoot = false;
                        bm.TimeToShoot = 0;
                    }
                }
                if (bm.IsShoot)
                {
                    CalculateHandPosition(bm);
                    DrawBanditsMuzzleFlash(bm.handPosition, bm.RotationY, bm.TimeToShoot, bm.BanditType);
                }

                if (bm.IsKilled)
                {
                    DrawScores(bm);
                    if (TimeToShoot == 0)
                    {
                        if (bm.TimeToShowBlood > 0)
                        {
                            DrawBanditsBlood(new Vector3(bm.PosX, bm.PosY, bm.PosZ), bm.RotationY, bm.TimeToShowBlood, bm.BanditType);
                            bm.TimeToShowBlood--;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Per-frame entry for effects. It handles the boss's blood and muzzle flash first, then
        /// hands off to the boss-level list or to the grid cells depending on IsBossLevel.
        /// </summary>
        private void Bandits_MuzzleFlash()
        {
            // The boss's blood counts down only while the game-level TimeToShoot is 0. When the
            // count reaches 0, IsGetShoot is cleared on the next such call, so the boss can be hit
            // again.
            if (boss.IsGetShoot && TimeToShoot == 0)
            {
                if (boss.TimeToShowBlood > 0)
                {
                    DrawBanditsBlood(new Vector3(boss.PosX, boss.PosY, boss.PosZ), boss.RotationY, boss.TimeToShowBlood, boss.BanditType);
                    boss.TimeToShowBlood--;
                }
                else
                    boss.IsGetShoot = false;
            }

            if (boss.IsShoot && !PlayerHidding)
            {
                CalculateHandPositionBoss();
                // RightShoot picks which of the two hand points computed just above the flash
                // appears at.
                if (boss.RightShoot)
                    DrawBanditsMuzzleFlash(boss.handPosition, boss.RotationY, boss.TimeToShoot, boss.BanditType);
                else
                    DrawBanditsMuzzleFlash(boss.handPosition2, boss.RotationY, boss.TimeToShoot, boss.BanditType);
            }

            if (IsBossLevel)
            {
                BossBandits_MuzzleFlash();
            }
            else
                DrawBanditsMuzzleShoot();
        }

        /// <summary>
        /// Maps a single digit 0 to 9 to its texture. Any other value, such as a negative digit or
        /// a tens value of 10 or more, returns null.
        /// </summary>
        private Texture2D GetNumTexture(int num)
        {
            if (num == 0)
                return Num0;
            if (num == 1)
                return Num1;
            if (num == 2)
                return Num2;
            if (num == 3)
                return Num3;
            if (num == 4)
                return Num4;
            if (num == 5)
                return Num5;
            if (num == 6)
                return Num6;
            if (num == 7)
                return Num7;
            if (num == 8)
                return Num8;
            if (num == 9)
                return Num9;

            return null;
        }

        /// <summary>
        /// Floats up to three numbers above a killed bandit: Score in two digits, Bonus in two
        /// digits and BonusSpeed in up to three digits. Each row lists the ones digit first, then
        /// the higher digits, each 0.9 units further along (-cos, sin) of cameraRotation.
        /// </summary>
        private void DrawScores(Bandit bm)
        {
            if (bm.TimeToShowScores > 0)
            {
                float xpos2, zpos2;

                float dY = 1.14f;
                float dX = 0.52f;

                // A negative Y in scorePosition1 marks the rows as not yet placed. The first call
                // anchors them 3, 4 and 5 units above the bandit, stepping sideways along Z for
                // Directions 1 and 3 and along X otherwise.
                if (bm.scorePosition1.Y < 0)
                {
                    bm.scorePosition1 = new Vector3(bm.PosX, bm.PosY + 3.0f, bm.PosZ);
                    if (bm.Direction == 1 || bm.Direction == 3)
                    {
                        bm.scorePosition2 = new Vector3(bm.PosX, bm.PosY + 4.0f, bm.PosZ + 1.0f);
                        bm.scorePosition3 = new Vector3(bm.PosX, bm.PosY + 5.0f, bm.PosZ + 2.0f);
                    }
                    else
                    {
                        bm.scorePosition2 = new Vector3(bm.PosX + 1.0f, bm.PosY + 4.0f, bm.PosZ);
                        bm.scorePosition3 = new Vector3(bm.PosX + 2.0f, bm.PosY + 5.0f, bm.PosZ);
                    }
                }

                // Example: a Score of 47 gives num1 = 4 (tens) and num2 = 7 (ones). A Score of 5
                // still draws a leading "0" tens digit.
                int num1 = bm.Score / 10;
                int num2 = bm.Score - num1 * 10;

                // Depth testing is switched off so the digits show through scenery. Only
                // BlendState is restored at the end; the depth-stencil, rasterizer and sampler
                // settings stay as set here for whatever draws next.
                GraphicsDevice.BlendState = BlendState.AlphaBlend;
                GraphicsDevice.DepthStencilState = DepthStencilState.None;
                GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;

                // The MuzzleFlash model serves as a plain textured quad; each digit reuses it by
                // changing World and Texture before every mesh.Draw.
                foreach (ModelMesh mesh in MuzzleFlash.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        BasicEffect basicEffect = (BasicEffect)currentEffect;
                        basicEffect.EnableDefaultLighting();
                        basicEffect.LightingEnabled = true;

                        basicEffect.SpecularPower = 15.0f;
                        basicEffect.AmbientLightColor = Color.White.ToVector3();
                        basicEffect.SpecularColor = Color.White.ToVector3();

                        basicEffect.View = view;
                        basicEffect.Projection = projection;
                        basicEffect.TextureEnabled = true;

                    }

                    Vector3 pos = bm.scorePosition1;
                    // A Score of 0 or less draws nothing in the first row.
                    if (bm.Score > 0)
                    {
                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            BasicEffect basicEffect = (BasicEffect)currentEffect;
                            basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(bm.scorePosition1);
                            basicEffect.Texture = GetNumTexture(num2);
                        }
                        mesh.Draw();

                        // The offset uses camera yaw, so the digits of a number stay side by side
                        // as the camera turns.
                        xpos2 = (0.9f) * (float)Math.Cos(cameraRotation);
                        zpos2 = (0.9f) * (float)Math.Sin(cameraRotation);

                        pos.X -= xpos2;
                        pos.Z += zpos2;

                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            BasicEffect basicEffect = (BasicEffect)currentEffect;
                            basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(pos);
                            basicEffect.Texture = GetNumTexture(num1);
                        }
                        mesh.Draw();
                    }

                    // Bonus uses the same two-digit layout, anchored at scorePosition2.
                    if (bm.Bonus > 0)
                    {
                        num1 = bm.Bonus / 10;
                        num2 = bm.Bonus - num1 * 10;

                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            BasicEffect basicEffect = (BasicEffect)currentEffect;
                            basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(bm.scorePosition2);
                            basicEffect.Texture = GetNumTexture(num2);
                        }
                        mesh.Draw();

                        pos = bm.scorePosition2;
                        xpos2 = 0.9f * (float)Math.Cos(cameraRotation);
                        zpos2 = 0.9f * (float)Math.Sin(cameraRotation);

                        pos.X -= xpos2;
                        pos.Z += zpos2;

                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            BasicEffect basicEffect = (BasicEffect)currentEffect;
                            basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(pos);
                            basicEffect.Texture = GetNumTexture(num1);
                        }
                        mesh.Draw();
                    }

                    // Example: a BonusSpeed of 275 gives num3 = 2, num1 = 7 and num2 = 5. 75 gives
                    // num3 = 0, so the hundreds digit is left out, while 5 still draws "05".
                    if (bm.BonusSpeed > 0)
                    {
                        int num3 = bm.BonusSpeed / 100;
                        num1 = (bm.BonusSpeed - num3 * 100) / 10;
                        num2 = bm.BonusSpeed - num3 * 100 - num1 * 10;

                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            BasicEffect basicEffect = (BasicEffect)currentEffect;
                            basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(bm.scorePosition3);
                            basicEffect.Texture = GetNumTexture(num2);
                        }
                        mesh.Draw();

                        pos = bm.scorePosition3;
                        xpos2 = 0.9f * (float)Math.Cos(cameraRotation);
                        zpos2 = 0.9f * (float)Math.Sin(cameraRotation);

                        pos.X -= xpos2;
                        pos.Z += zpos2;

                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            BasicEffect basicEffect = (BasicEffect)currentEffect;
                            basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(pos);
                            basicEffect.Texture = GetNumTexture(num1);
                        }
                        mesh.Draw();

                        // The hundreds digit goes one more 0.9 step past the tens digit,
                        // continuing from pos.
                        if (num3 > 0)
                        {
                            xpos2 = 0.9f * (float)Math.Cos(cameraRotation);
                            zpos2 = 0.9f * (float)Math.Sin(cameraRotation);

                            pos.X -= xpos2;
                            pos.Z += zpos2;

                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                BasicEffect basicEffect = (BasicEffect)currentEffect;
                                basicEffect.World = Matrix.CreateScale(dX, dY, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(pos);
                                basicEffect.Texture = GetNumTexture(num3);
                            }
                            mesh.Draw();
                        }

                    }

                }

                GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            }
            // These lines run on every call, even after TimeToShowScores reaches 0. The rows keep
            // rising 0.15 units per call and the count keeps going down below zero.
            bm.scorePosition1.Y += 0.15f;
            bm.scorePosition2.Y += 0.15f;
            bm.scorePosition3.Y += 0.15f;

            bm.TimeToShowScores--;
        }

        /// <summary>
        /// Draws the player's blood splash on a quad 8.5 units ahead of the player along the
        /// camera's horizontal view direction. The frame comes from the timeShowPlayerBlood field,
        /// not from the parameter.
        /// </summary>
        private void DrawPlayerBlood(int TimeToShBlood)
        {
            // The flag is cleared when the count is 1 or less before this call's decrement, so the
            // call that clears it still draws one more frame.
            if (timeShowPlayerBlood <= 1)
            {
                ShowPlayerBlood = false;
            }

            timeShowPlayerBlood--;
            // The camera offset (0, d, d) is pitched by cameraArc and yawed by cameraRotation.
            // Negating it and dropping Y leaves the horizontal direction from the camera toward
            // the player.
            Vector3 cameraPosition = new Vector3(0, cameraDistance, cameraDistance);
            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateRotationX(cameraArc));
            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateRotationY(cameraRotation));
            Vector3 cameraNormTest = -cameraPosition;
            cameraNormTest.Y = 0;
            cameraNormTest.Normalize();
            Vector3 blood = cameraNormTest * 8.5f;
            Vector3 blood1 = world.Translation + blood;
            // The height does not depend on the player's own Y: it is 3 plus 10 times
            // cameraRotationZ.
            blood1.Y = 3.0f + 10.0f * cameraRotationZ;

            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            GraphicsDevice.DepthStencilState = DepthStencilState.None;
            GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;

            foreach (ModelMesh mesh in MuzzleFlash.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    BasicEffect basicEffect = (BasicEffect)currentEffect;
                    // Unlike the score digits, this quad is turned by the full cameraRotationQ
                    // quaternion rather than by camera yaw alone.
                    basicEffect.World = Matrix.CreateScale(4.8f, 3.2f, 1) * Matrix.CreateFromQuaternion(cameraRotationQ) * Matrix.CreateTranslation(blood1);
                    basicEffect.View = view;
                    basicEffect.Projection = projection;
                    basicEffect.TextureEnabled = true;

                    // The count is read after the decrement: 8 and 7 show BloodP1, down to 2 and 1
                    // showing BloodP4. Any other value matches no case and keeps the texture last
                    // set on the shared effect.
                    switch (timeShowPlayerBlood)
                    {
                        case 7:
                        case 8:
                            basicEffect.Texture = BloodP1;
                            break;
                        case 5:
                        case 6:
                            basicEffect.Texture = BloodP2;
                            break;
                        case 3:
                        case 4:
                            basicEffect.Texture = BloodP3;
                            break;
                        case 1:
                        case 2:
                            basicEffect.Texture = BloodP4;
                            break;
                    }
                    basicEffect.EnableDefaultLighting();
                    basicEffect.LightingEnabled = true;

                    basicEffect.SpecularPower = 15.0f;
                    basicEffect.AmbientLightColor = Color.White.ToVector3();
                    basicEffect.SpecularColor = Color.White.ToVector3();
                }
                mesh.Draw();
            }

            GraphicsDevice.BlendState = BlendState.NonPremultiplied;
        }

        /// <summary>
        /// The player's flash while the shot lasts, 1.5 units in front of the revolver along the
        /// camera's horizontal view direction.
        /// </summary>
        private void DrawMuzzleFlash(int timeToShoot)
        {
            Vector3 cameraPosition = new Vector3(0, cameraDistance, cameraDistance);
            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateRotationX(cameraArc));
            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateRotationY(cameraRotation));
            Vector3 look = -cameraPosition;
            look.Y = 0;
            look.Normalize();
            Vector3 flash = world.Translation + look * 1.5f;
            // The flash sits 1.32 units above the player, raised further by 1.5 times
            // cameraRotationZ.
            flash.Y += 1.32f + 1.5f * cameraRotationZ;

            // With DefaultTimeToShoot at 8, counts 8 to 5 show Muzzle and lower counts show
            // Muzzle2.
            DrawBillboard(timeToShoot > DefaultTimeToShoot / 2 ? Muzzle : Muzzle2, 0.6f, flash);
        }

        /// <summary>
        /// A bandit's or the boss's (type 10) flash at its hand; the two flash textures take
        /// turns while the shot lasts.
        /// </summary>
        private void DrawBanditsMuzzleFlash(Vector3 hand, float rotY, int timeToShoot, int banditType)
        {
            // Even counts show Muzzle and odd counts Muzzle2. Type 10 is drawn at scale 1.2 and
            // every other type at 0.8.
            DrawBillboard(timeToShoot % 2 == 0 ? Muzzle : Muzzle2, banditType == 10 ? 1.2f : 0.8f, hand);
        }

        /// <summary>
        /// A hit bandit's or boss's blood: the count goes down from 10, and frames 1 to 8 follow
        /// it, the last one held to the end.
        /// </summary>
        private void DrawBanditsBlood(Vector3 pos, float rotY, int timeToShowBlood, int banditType)
        {
            Texture2D[] frames = { Blood1, Blood2, Blood3, Blood4, Blood5, Blood6, Blood7, Blood8 };
            // The splash is lifted 3 units for type 10 and 1.6 units otherwise. Type 10 also draws
            // at scale 1.6 instead of 1.2.
            pos.Y += banditType == 10 ? 3f : 1.6f;
            // Example: a count of 10 gives index 0 (Blood1), 4 gives index 6 (Blood7), and 3 or
            // lower clamp to index 7 (Blood8). A count above 10 gives a negative index and throws.
            DrawBillboard(frames[Math.Min(10 - timeToShowBlood, 7)], banditType == 10 ? 1.6f : 1.2f, pos);
        }

        /// <summary>
        /// Draws the MuzzleFlash quad with one texture at pos, turned to the camera like the
        /// floating scores.
        /// </summary>
        private void DrawBillboard(Texture2D texture, float scale, Vector3 pos)
        {
            // Alpha blending is on and depth is off while the quad draws; both are put back
            // afterwards to NonPremultiplied blending and the default depth state.
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            GraphicsDevice.DepthStencilState = DepthStencilState.None;
            GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;

            foreach (ModelMesh mesh in MuzzleFlash.Meshes)
            {
                // The foreach casts each effect to BasicEffect, so a mesh with any other effect
                // type throws InvalidCastException.
                foreach (BasicEffect basicEffect in mesh.Effects)
                {
                    // Only X and Y are scaled, and the quad turns with camera yaw, not with pitch.
                    basicEffect.World = Matrix.CreateScale(scale, scale, 1) * Matrix.CreateRotationY(cameraRotation) * Matrix.CreateTranslation(pos);
                    basicEffect.View = view;
                    basicEffect.Projection = projection;
                    basicEffect.TextureEnabled = true;
                    basicEffect.Texture = texture;
                }
                mesh.Draw();
            }

            GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }
    }
}
