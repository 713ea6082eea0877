// Stand-in for Dest.Math.Rand (Dest Math library): random numbers (xorshift128) from a fixed seed, with a shared Instance.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Dest.Math
{
    public class Rand
    {
        const uint Seed = 5489;

        uint _x, _y, _z, _w;

        public static Rand Instance { get; private set; } = new Rand();

        public Rand()
        {
            // Spread the seed over the four words; xorshift needs a state that is not all zero.
            uint s = Seed;
            _x = s = 1812433253u * (s ^ (s >> 30)) + 1;
            _y = s = 1812433253u * (s ^ (s >> 30)) + 2;
            _z = s = 1812433253u * (s ^ (s >> 30)) + 3;
            _w = 1812433253u * (s ^ (s >> 30)) + 4;
        }

        uint NextUInt()
        {
            uint t = _x ^ (_x << 11);
            _x = _y;
            _y = _z;
            _z = _w;
            _w = _w ^ (_w >> 19) ^ t ^ (t >> 8);
            return _w;
        }

        public float NextFloat()
        {
            return (NextUInt() >> 8) * (1f / 16777216f);
        }

        public float NextFloat(float min, float max)
        {
            return min + (max - min) * NextFloat();
        }

        public bool NextBool()
        {
            return (NextUInt() & 0x80000000u) != 0;
        }

        public Vector2 InCircle(float radius)
        {
            float r = radius * Mathf.Sqrt(NextFloat());
            float angle = NextFloat() * 2f * Mathf.PI;
            return new Vector2(r * Mathf.Cos(angle), r * Mathf.Sin(angle));
        }

        [ModuleInitializer]
        internal static void Hook()
        {
            Engine.ResetWorld += () => Instance = new Rand();
        }
    }
}
