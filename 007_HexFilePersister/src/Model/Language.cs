/*
 * Lists fifteen languages as an enum whose explicit codes run consecutively from 0 for Chinese to
 * 14 for Vietnamese.
 */
namespace HexFilePersister.Model
{
    public enum Language
    {
        Chinese = 0,
        English = 1,
        Russian = 2,
        French = 3,
        German = 4,
        Spanish = 5,
        Portuguese = 6,
        Arabic = 7,
        Japanese = 8,
        Korean = 9,
        Italian = 10,
        Malaysian = 11,
        Hindi = 12,
        Thai = 13,
        Vietnamese = 14,
    }
}
