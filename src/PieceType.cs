/// <summary>
/// Four piece kinds, hair, shirt, trousers and shoes, numbered 0 to 3.
/// </summary>
public enum PieceType
{
    Hair,
    Shirt,
    Trousers,
    Shoes
}
