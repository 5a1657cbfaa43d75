/*
 * A mail reward tagged MAILSKINTICKET when constructed, with its amount kept in goldCount.
 */
namespace StringMail
{
    public class MailSkinTicket : MailParent
    {
        public int goldCount;

        public MailSkinTicket()
        {
            typeEnum = MyEnum.MAILSKINTICKET;
        }
    }
}
