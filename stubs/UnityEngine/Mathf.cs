// Stand-in for Unity's Mathf (UnityEngine): float math helpers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) =>
            SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
        // Exact critically damped spring towards the target over deltaTime, the offset limited to maxSpeed * smoothTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            // Nothing here stops the result from passing the target, so a large starting velocity
            // can overshoot it. Unity's SmoothDamp clamps the result at the target.
            float omega = 2f / Max(0.0001f, smoothTime), limit = maxSpeed * smoothTime;
            float c = Clamp(current - target, -limit, limit), v = currentVelocity;
            float e = (float)Math.Exp(-omega * deltaTime), k = (v + omega * c) * deltaTime;
            currentVelocity = (v - omega * k) * e;
            return target + (c + k) * e;
        }
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1e-44f);
    }
}
