/*
 * App-wide enumerations. It lives in JalvoNo.Droid.Code, an enclosing namespace of the fragments,
 * so "Enum.X" there binds to it before System.Enum.
 */
namespace JalvoNo.Droid.Code
{
    public static class Enum
    {
        // The login mode passed on to CmmFunction.Login: 1 = sign-in asked by the user, 2 = silent re-login.
        public enum Login
        {
            IsRequest = 1,
            ReLogin = 2
        }

        // VoucherFragment modes: 1 = choose for an order, 2 = voucher list, 3 = one voucher by id.
        public enum VoucherType
        {
            Gift = 3
        }
    }
}
