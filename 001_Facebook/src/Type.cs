/// <summary>
/// Shared enums for achievement kinds, directions including None, rewards, rune achievements and
/// transition animation stages.
/// </summary>
public enum AchievementType
{distance,avoids,competition,AR};

public enum DemonStoneAchievementType
{distance};

public enum Directions{
 Up, 
 Down, 
 Left, 
 Right,
 None
}

public enum Rewards{
   Money,
   Speedboat,
   Boot,
   Rabbit,
   Car
}

public enum RuneAchievementType
{protection,endurance,redemption,agility,journeyman}

public enum TransitionAnimation{
Start,
Middle,
End
}
