/*
 * A mail reward holding a diamond count, tagged MAILDIAMOND when constructed.
 */
namespace StringMail
{
    public class MailDiamond : MailParent
    {
        public int diamondCount;

        public MailDiamond()
        {
            typeEnum = MyEnum.MAILDIAMOND;
        }
    }
}
