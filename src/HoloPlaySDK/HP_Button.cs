/*
 * Button identifiers passed to HoloPlayButton queries; every member has an explicit integer value.
 */
namespace HoloPlaySDK
{
    public enum HP_Button
    {
        ONE = 0,
        TWO = 1,
        FOUR = 2,
        THREE = 3,
        HOME = 4
    }
}
