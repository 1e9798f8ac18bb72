// Stand-in for the IndigoBunting social sharing plug-in: takes a screenshot and prints what would be
// handed to Android's share sheet.
using System.IO;
using UnityEngine;

namespace IndigoBunting.SocialSharing
{
    public class SocialSharing
    {
        static readonly SocialSharing instance = new SocialSharing();

        public static SocialSharing Instance { get { return instance; } }

        public void ShareScreenshot(string text)
        {
            string file = Path.Combine(Path.GetTempPath(), "share-screenshot.png");
            Application.CaptureScreenshot(file, 1);
            Engine.Print("Share \"" + text + "\" with " + file);
        }
    }
}
