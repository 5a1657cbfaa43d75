/*
 * A mail reward holding an experience count, tagged MAILEXP when constructed.
 */
namespace StringMail
{
    public class MailExp : MailParent
    {
        public int expCount;

        public MailExp()
        {
            typeEnum = MyEnum.MAILEXP;
        }
    }
}
