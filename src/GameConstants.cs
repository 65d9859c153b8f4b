/// <summary>
/// Holds three process-wide statics: two flags and an environment number.
/// </summary>
public static class GameConstants  {

    public static bool soomlaInit = false;
    public static bool animalPicked = false;
    public static int enviormentNo = 1;
}
