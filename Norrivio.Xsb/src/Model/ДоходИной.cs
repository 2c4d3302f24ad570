/*
 * Main-income kind marked as ИнойДоход. Its sort value, 600, is the highest among the main-income
 * kinds shown, and ВидДохода is sealed here.
 */
namespace Norrivio.Xsb.Model
{
    public class ДоходИной : ДоходОсновнойБазовый
    {
        public override int InitialOrder => 600;

        public sealed override ВидыДоходов ВидДохода => ВидыДоходов.ИнойДоход;

        public override string КатегорияДохода => "Иные доходы";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
