/// <summary>
/// Counts the taps on the bin once its refills are spent.
/// </summary>
public class GameEggsCtrl
{
    public static GameEggsCtrl instance = new GameEggsCtrl();
    public int RubbishNum = 0;

    public void AddRubbishNum()
    {
        RubbishNum++;
    }
}
