/*
 * A mail reward holding a box count, tagged MAILBOX when constructed.
 */
namespace StringMail
{
    public class MailBox : MailParent
    {
        public int boxCount;

        public MailBox()
        {
            typeEnum = MyEnum.MAILBOX;
        }
    }
}
