/// <summary>
/// none is 0, then nine bet rooms take 1 to 9 and three diamond rooms take 10 to 12;
/// roomTypeDiamondStart and roomTypeDiamondEnd alias 10 and 12, bounding the diamond values.
/// </summary>
public enum SocketJoinRoomType
{
    none = 0,
    roomTypeBet1,
    roomTypeBet2,
    roomTypeBet3,
    roomTypeBet4,
    roomTypeBet5,
    roomTypeBet6,
    roomTypeBet7,
    roomTypeBet8,
    roomTypeBet9,
    roomTypeDiamond1,
    roomTypeDiamond2,
    roomTypeDiamond3,

    roomTypeDiamondStart = roomTypeDiamond1,
    roomTypeDiamondEnd = roomTypeDiamond3
}
