/// <summary>
/// Holds changeable static labels for the music and sound on and off states.
/// </summary>
static public class GUIStatics
{

    static public string musicOnDescription = "Music On";
    static public string musicOffDescription = "Music Off";
    static public string soundOnDescription = "Sound On";
    static public string soundOffDescription = "Sound Off";

}
