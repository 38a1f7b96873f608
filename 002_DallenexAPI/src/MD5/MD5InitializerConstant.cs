/*
 * The four starting words of the MD5 state, typed uint to fit 32 bits.
 */
namespace MD5 {
	public enum MD5InitializerConstant: uint {
		A = 0x67452301,
		B = 0xEFCDAB89,
		C = 0x98BADCFE,
		D = 0x10325476
	};
}
