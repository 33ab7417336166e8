/*
 * Computes the direction from one 2D point to another as an angle counterclockwise from the
 * positive x axis, in radians from 0 up to 2π or the same value in degrees.
 */
using UnityEngine;

/// <summary>数学ヘルパー</summary>
public static class MathUtility
{
    /// <summary>2点のラジアンを求める</summary>
    /// <param name="center">中心座標</param>
    /// <param name="target">目標座標</param>
    public static float calcRadian2D(Vector2 center, Vector2 target)
    {
        //距離
        float dx = target.x - center.x;
        float dy = target.y - center.y;
        // Atan2 returns -π to π, and identical points give 0.
        float rad = Mathf.Atan2(dy, dx);
        if (rad < 0)
        {
            // Negative results are shifted by 2π: a target straight below the center gives -π/2,
            // stored as 3π/2, which calcDegree2D turns into 270.
            rad += 360 * Mathf.Deg2Rad;
        }

        return rad;
    }

    /// <summary>2点の角度を求める</summary>
    /// <param name="center">中心座標</param>
    /// <param name="target">目標座標</param>
    public static float calcDegree2D(Vector2 center, Vector2 target)
    {
        //ラジアン
        float angleRadian = calcRadian2D(center, target);

        //変換する
        return angleRadian * Mathf.Rad2Deg;
    }
}
