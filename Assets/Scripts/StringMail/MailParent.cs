namespace StringMail
{
    /// <summary>
    /// 邮件奖励: typeEnum 指明是哪种子类
    /// </summary>
    public class MailParent
    {
        /// <summary>
        /// Subclasses set this in their constructors; a plain MailParent keeps the enum's default.
        /// </summary>
        public MyEnum typeEnum;
    }
}
