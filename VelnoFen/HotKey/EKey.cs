/*
 * Maps key names to integer codes: Space is 32, the arrows are 37 to 40, the letters are 65 to 90
 * and F1 to F12 are 112 to 123, which are the Windows virtual-key codes.
 */
namespace VelnoFen.HotKey
{
    public enum EKey
    {
        Space = 32,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        /// <summary>
        /// Each letter's value is its uppercase ASCII code, so (char)EKey.A is 'A'.
        /// </summary>
        A = 65,
        B = 66,
        C = 67,
        D = 68,
        E = 69,
        F = 70,
        G = 71,
        H = 72,
        I = 73,
        J = 74,
        K = 75,
        L = 76,
        M = 77,
        N = 78,
        O = 79,
        P = 80,
        Q = 81,
        R = 82,
        S = 83,
        T = 84,
        U = 85,
        V = 86,
        W = 87,
        X = 88,
        Y = 89,
        Z = 90,
        F1 = 112,
        F2 = 113,
        F3 = 114,
        F4 = 115,
        F5 = 116,
        F6 = 117,
        F7 = 118,
        F8 = 119,
        F9 = 120,
        F10 = 121,
        F11 = 122,
        F12 = 123
    }
}
