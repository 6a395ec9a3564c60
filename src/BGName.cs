/// <summary>
/// The backgrounds. LivingRoom must stay 0: Day4Begin and Day4DadArrival use (int)bgName as the
/// index of their first map.
/// </summary>
public enum BGName
{
    LivingRoom,
    BedRoom,
    Kitchen,
    DadRoom,
    Basement
}
