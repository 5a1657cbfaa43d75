/*
 * Lists mail reward kinds numbered 0 to 10.
 */
namespace StringMail
{
    public enum MyEnum
    {
        MAILDIAMOND = 0,
        MAILEXP = 1,
        MAILGOLD = 2,
        MAILITEM = 3,
        MAILSKINTICKET = 4,
        MAILHEROEXP = 5,
        MAILSKILLITEM = 6,
        MAILBOX = 7,
        MAILSKIN = 8,
        MAILHERO = 9,
        MAILKEY = 10,
    }
}
