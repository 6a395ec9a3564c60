/// <summary>
/// The game's phases in play order; MapManager.phases holds the phase objects in this order.
/// </summary>
public enum GamePhase
{
    Day0_Begin,
    Day0_ReadLetter,
    Day1_Begin,
    Day1_LivingRoom,
    Day1_BedRoom,
    Day1_SisterArrive,
    Day2_Begin,
    Day2_Kitchen,
    Day3_Begin,
    Day3_LivingRoom,
    Day4_Begin,
    Day4_Basement,
    Day4_DadArrival,
    Day4_End
}
