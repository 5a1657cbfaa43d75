/*
 * A mail reward holding a hero experience count, tagged MAILHEROEXP when constructed.
 */
namespace StringMail
{
    public class MailHeroExp : MailParent
    {
        public int expCount;

        public MailHeroExp()
        {
            typeEnum = MyEnum.MAILHEROEXP;
        }
    }
}
