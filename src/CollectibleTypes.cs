/*
 * Two enums: eCollectableType names the kinds of pickup plus a bulb hit, and eCollectiblesState
 * lists collectible effects on paddle and ball, with None as the default zero value.
 */
using UnityEngine;

public enum eCollectableType
{
    Collectable_Candy,
    Collectable_Coin,
    Collectable_Socks,
    Collectable_SantaCap,
    Hit_bulb
}


public enum eCollectiblesState
{
    None,
    Collectibles_Candy,
    Collectibles_fallingObjects,
    Collectibles_Danger,
    Collectibles_Paddle_Contract,
    Collectibles_Paddle_Expand,
    Collectibles_Paddle_Freeze,
    Collectibles_Paddle_Shield,
    Collectibles_Ball_Normal,
    Collectibles_Ball_Heavy,
    Collectibles_Ball_Contract,
    Collectibles_Ball_Multiple,
    Collectibles_Ball_Acid,
    Collectibles_Ball_Slow,
    Collectibles_Ball_Fast,
    Collectibles_SantaHat,
    Collectibles_SantaSocks
}
