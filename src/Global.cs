/*
 * Holds static save settings for the game: the save device, the file names for the score list and
 * three further save files, the container they go in, and the bounds on score lists.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using EasyStorage;
#region сохранение






namespace GunSlinger
{
    public class Global
    {
        /// <summary>
        /// One static device is shared by every save and load that reads this field.
        /// </summary>
        public static IAsyncSaveDevice SaveDevice;
        public static String fileName_score = "7Gunfighters_cores";
        public static String fileName_fast1 = "7Gunfighters_fast1";
        public static String fileName_fast2 = "7Gunfighters_fast2";
        public static String fileName_fast3 = "7Gunfighters_fast3";
        public static string containerName = "7Gunfighters_Save";
        // Bounds of a score list: entries a player keeps, and entries a list holds.
        public static int MaxTopPersonal = 10;
        public static int MaxTopCount = 25;
    }
}





#endregion
