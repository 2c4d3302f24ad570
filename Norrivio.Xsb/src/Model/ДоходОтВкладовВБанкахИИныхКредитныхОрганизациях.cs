/*
 * Main-income kind for deposits in banks and credit organisations. Its sort value, 400, sits
 * between the creative-activity kind (300) and the securities kind (500).
 */
namespace Norrivio.Xsb.Model
{
    public class ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях : ДоходОсновнойБазовый
    {
        public override int InitialOrder => 400;

        public override ВидыДоходов ВидДохода => ВидыДоходов.ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях;

        public override string КатегорияДохода => "Доход от вкладов в банках и иных кредитных организациях";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
