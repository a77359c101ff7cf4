/*
 * Integer grid coordinate on the x–z plane, with componentwise add and divide, a both-axes
 * comparison, random sampling and conversion to a Vector3 with y at 0.
 */
using UnityEngine;

[System.Serializable]
public struct IntVector2
{
    public int x, z;

    public IntVector2(int x, int z)
    {
        this.x = x;
        this.z = z;
    }

    public static IntVector2 operator +(IntVector2 a, IntVector2 b)
    {
        // a is a copy of the caller's struct, so changing it here leaves the operand untouched.
        a.x += b.x;
        a.z += b.z;
        return a;
    }
    public static IntVector2 operator /(IntVector2 a, int b)
    {
        // Integer division truncates toward zero: (5, -3) / 2 gives (2, -1).
        a.x /= b;
        a.z /= b;
        return a;
    }
    public static bool LessThanOrEqualTo(IntVector2 a, IntVector2 b)
    {
        // True only when both axes satisfy <=, so (1, 3) against (2, 2) is false.
        int NumofCorrectvariables = 0;
        if (a.x <= b.x)
            NumofCorrectvariables++;

        if (a.z <= b.z)
            NumofCorrectvariables++;

        if (NumofCorrectvariables == 2)
            return true;
        return false;

    }
    public static IntVector2 RandomIntVector2(IntVector2 a, IntVector2 b)
    {
        return new IntVector2()
        {
            x = Random.Range(a.x, b.x),
            z = Random.Range(a.z, b.z)
        };
    }

    public static Vector3 IntVector2ToVector3(IntVector2 a)
    {
        return new Vector3(a.x, 0, a.z);
    }
}
