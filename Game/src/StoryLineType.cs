/// <summary>
/// Lists the storyline kinds; NULL is zero, so it is the enum's default value.
/// </summary>
[System.Serializable]
public enum StoryLineType
{
    NULL = 0,
    IFPW = 1,
    MDPM = 2,
    USNME = 3,
    DCAS = 4,
    TCAC = 5,
}
