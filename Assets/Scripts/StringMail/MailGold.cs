/*
 * A mail reward holding a gold count, tagged MAILGOLD when constructed.
 */
namespace StringMail
{
    public class MailGold : MailParent
    {
        public int goldCount;

        public MailGold()
        {
            typeEnum = MyEnum.MAILGOLD;
        }
    }
}
