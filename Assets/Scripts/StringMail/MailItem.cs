/*
 * A mail reward holding an item count, tagged MAILITEM when constructed.
 */
namespace StringMail
{
    public class MailItem : MailParent
    {
        public int itemCount;

        public MailItem()
        {
            typeEnum = MyEnum.MAILITEM;
        }
    }
}
