using System.Collections.Generic;
using UnityEngine;

namespace MyPublic
{
    /// <summary>
    /// State that all scenes share: progress, score, the input queue that the buttons fill and
    /// SnakeHead empties, the snake's cells for FoodCreator, the audio sources, the ad object and the
    /// obstacle cells of levels 2 to 9.
    /// </summary>
    public class PublicValue
    {
        public static List<string> eventList = new List<string>();

        public static int level = 1;
        public static int maxLevel = 9;
        // One past the highest level open in the level picker.
        public static int lock_level = 0;
        // Fruits a level takes, as the 进度 label's "/30".
        public static int maxBodyLen = 30;
        public static int text_score = 0;
        public static int score_best = 0;

        // The head and body cells that SnakeHead publishes: the body grows to maxBodyLen + 1.
        public static Vector3[] posList = new Vector3[maxBodyLen + 2];
        public static int posListLen = 0;

        public static bool MusicOn = true;
        public static AudioSource MusicAudioSource;
        public static AudioSource SoundAudioSource;
        public static Sprite lockSprites;
        public static Sprite unlockSprites;

        public static AdsTest AdsTest = new AdsTest();
        // Unlock and revive show the rewarded ad.
        public static AdType AdType = AdType.RewardVideo;

        public static void eventListInit()
        {
            eventList.Clear();
        }

        // Obstacle cells {x, y} of each level, inside the field (x -6..6, y -9..8) and off column
        // x = 0, where the snake starts heading up.
        public static int[,] block_level2 = new int[,] {
            {-4, -1}, {-4, 0}, {-4, 1}, {4, -1}, {4, 0}, {4, 1}
        };
        public static int[,] block_level3 = new int[,] {
            {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {4, -2}, {4, -1}, {4, 0},
            {4, 1}, {4, 2}
        };
        public static int[,] block_level4 = new int[,] {
            {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {4, -2}, {4, -1}, {4, 0},
            {4, 1}, {4, 2}, {-3, 6}, {-4, 6}, {3, 6}, {4, 6}
        };
        public static int[,] block_level5 = new int[,] {
            {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {4, -2}, {4, -1}, {4, 0},
            {4, 1}, {4, 2}, {-3, 6}, {-4, 6}, {3, 6}, {4, 6}, {-3, -6}, {-4, -6},
            {3, -6}, {4, -6}
        };
        public static int[,] block_level6 = new int[,] {
            {-4, -3}, {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {-4, 3}, {4, -3},
            {4, -2}, {4, -1}, {4, 0}, {4, 1}, {4, 2}, {4, 3}, {-2, 6}, {-3, 6},
            {-4, 6}, {2, 6}, {3, 6}, {4, 6}, {-2, -6}, {-3, -6}, {-4, -6}, {2, -6},
            {3, -6}, {4, -6}
        };
        public static int[,] block_level7 = new int[,] {
            {-4, -3}, {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {-4, 3}, {4, -3},
            {4, -2}, {4, -1}, {4, 0}, {4, 1}, {4, 2}, {4, 3}, {-2, 6}, {-3, 6},
            {-4, 6}, {2, 6}, {3, 6}, {4, 6}, {-2, -6}, {-3, -6}, {-4, -6}, {2, -6},
            {3, -6}, {4, -6}, {-2, -1}, {-2, 0}, {-2, 1}, {2, -1}, {2, 0}, {2, 1}
        };
        public static int[,] block_level8 = new int[,] {
            {-4, -3}, {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {-4, 3}, {4, -3},
            {4, -2}, {4, -1}, {4, 0}, {4, 1}, {4, 2}, {4, 3}, {-2, 6}, {-3, 6},
            {-4, 6}, {2, 6}, {3, 6}, {4, 6}, {-2, -6}, {-3, -6}, {-4, -6}, {2, -6},
            {3, -6}, {4, -6}, {-2, -1}, {-2, 0}, {-2, 1}, {2, -1}, {2, 0}, {2, 1},
            {-6, -2}, {-6, -1}, {-6, 0}, {-6, 1}, {-6, 2}, {6, -2}, {6, -1}, {6, 0},
            {6, 1}, {6, 2}
        };
        public static int[,] block_level9 = new int[,] {
            {-4, -3}, {-4, -2}, {-4, -1}, {-4, 0}, {-4, 1}, {-4, 2}, {-4, 3}, {4, -3},
            {4, -2}, {4, -1}, {4, 0}, {4, 1}, {4, 2}, {4, 3}, {-2, 6}, {-3, 6},
            {-4, 6}, {2, 6}, {3, 6}, {4, 6}, {-2, -6}, {-3, -6}, {-4, -6}, {2, -6},
            {3, -6}, {4, -6}, {-2, -1}, {-2, 0}, {-2, 1}, {2, -1}, {2, 0}, {2, 1},
            {-6, -2}, {-6, -1}, {-6, 0}, {-6, 1}, {-6, 2}, {6, -2}, {6, -1}, {6, 0},
            {6, 1}, {6, 2}, {-2, -8}, {-3, -8}, {-4, -8}, {-5, -8}, {2, -8}, {3, -8},
            {4, -8}, {5, -8}
        };
    }
}
