/// <summary>
/// The enums shared by the game's scripts.
/// </summary>
public class C_Enums {
    public enum me_typeLocation { Menu, Lang, Game1, Game2, Game3, Game4, Game5, Game6 }

    public enum me_ButtonType { Play, SoundOn, Lang, Like, MoreGame, Buy, Exit, Back, Game2, Game3, Game4, Game5, Game6 }

    // Each name is also the bool of Pedro's animator that lifts that item.
    public enum me_itemClown { Dumbbell, Kettlebell, Barbell }

    public enum me_itemJungler { Ball, Banana, Coconut }

    public enum me_itemType { Item, Pers, Pers2 }

    public enum me_Local { RUS, ENG, FRA, PORT, ISP }
}
