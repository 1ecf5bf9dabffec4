/// <summary>
/// Four cipher choices, declared in order, so their values run 0 to 3.
/// </summary>
public enum CipherAlgorithm
{
    DES,
    RC2,
    Rijndael,
    TripleDES
}
