/// <summary>
/// Enums naming text entries for tutorials, messages, item contents and places. TutorialText passes
/// its TUTORIAL_KEY to StaticTextManager.getText.
/// </summary>
public static class StaticTextKey {

    /// <summary>
    /// This enum is separate from ConstData.TUTORIAL_KIND, which has an extra START_MESSAGE member,
    /// so SEARCH is 0 here but 1 there.
    /// </summary>
    public enum TUTORIAL_KEY {
        SEARCH,
        HUNGRY,
        QUESTION,
        GO_HOME,
        MAKE_ITEM,
        GALLERY
    }


    /// <summary>
    /// Members number from 0 in declaration order, so inserting one renumbers every later key.
    /// </summary>
    public enum TEXTKEY {
        INVENTED,
        DAY_END,
        HUNGRY_DEAD,
        IS_DELETE,
        DELETED,
        IS_EAT,
        ATE,
        SORTED,
        CRAFT_NAME,
        NEED_MATERIAL,
        IS_CRAFT,
        CRAFTED,
        FULL_BAG,
        RECIPE_NAME,
        FISH_OUT,
        GAVE,
        USE_MATERIAL,
        IS_SLEEP,
        PLEASE_SELECT_ROD,
        PLEASE_SELECT_FOOD,
        PLEASE_SELECT_THROUGH,
        PLEASE_SELECT_TRAP,
        OPEN_WARPZONE,
        PLEASE_SELECT_WARP,
        PLEASE_SELECT_TUTORIAL,
        DONT_ITEM_LOST,
        PLEASE_REVIEW
    }

    public enum CONTAIN_KEY {
        DISK,
        ROD,
        WOOD,
        BOMBOO,
        LEGEND,
        RIGHT,
        EMPTY_BOTTLE,
        TRAP
    }

    public enum PLACE_KEY {
        GRASSLAND,
        GROVE,
        JUNGEL,
        FOREST,
        SEA,
        HILL,
        WATERFALL
    }
}
