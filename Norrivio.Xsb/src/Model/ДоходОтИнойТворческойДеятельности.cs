/*
 * Main-income kind for other creative activity. Its sort value, 300, sits between the teaching
 * kind (200) and the deposits kind (400), and Accept passes this exact type to the visitor.
 */
namespace Norrivio.Xsb.Model
{
    public class ДоходОтИнойТворческойДеятельности : ДоходОсновнойБазовый
    {
        public override int InitialOrder => 300;

        public override ВидыДоходов ВидДохода => ВидыДоходов.ДоходОтИнойТворческойДеятельности;

        public override string КатегорияДохода => "Доход от иной творческой деятельности";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
