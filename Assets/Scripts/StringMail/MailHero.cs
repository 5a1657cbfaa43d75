/*
 * A mail reward of a hero id and count, tagged MAILHERO when constructed.
 */
namespace StringMail
{
    public class MailHero : MailParent
    {
        public int heroID;
        public int heroCount;

        public MailHero()
        {
            typeEnum = MyEnum.MAILHERO;
        }
    }
}
