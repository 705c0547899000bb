/*
 * Wraps Unity's global random generator. The seed setters change the sequence for every user of
 * UnityEngine.Random and add RandomSeed as an offset.
 */
using lib.config;
using UnityEngine;

#pragma warning disable 1591
namespace lib.utils {
    public class RandomUtils {
        public static int RandomSeed { get; set; }

        public static void ResetSeedByPlayerId(int _player) {
            Random.seed = _player + RandomSeed;
        }

        public static void SetRandomSeed() {
            Random.seed = DateTimeUtils.logicTime + RandomSeed;
        }

        public static void RandomOneSeed() {
            // The long tick count is cast unchecked, so only its low 32 bits are kept.
            Random.seed = (int) DateTimeUtils.Now.Ticks;
        }

        public static float value { get { return Random.value; } }

        public static float Range(float _min, float _max) {
            return _max - (_max - _min) * Random.value;
        }

        public static int Range(int _min, int _max) {
            // Truncates toward zero: Range(0, 20) with value 0.37 gives 7.
            return (int)(Random.value * (_max - _min)) + _min; 

        }
    }
}
