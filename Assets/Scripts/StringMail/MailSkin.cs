/*
 * A mail reward naming one skin by id, tagged MAILSKIN when constructed.
 */
namespace StringMail
{
    public class MailSkin : MailParent
    {
        public int skinId;

        public MailSkin()
        {
            typeEnum = MyEnum.MAILSKIN;
        }
    }
}
