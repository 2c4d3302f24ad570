/*
 * Main-income kind for teaching and scientific work, with sort value 200, between the
 * main-workplace kind (100) and the creative-activity kind (300). Each of its properties returns a
 * constant.
 */
namespace Norrivio.Xsb.Model
{
    public class ДоходОтПедагогическойИНаучнойДеятельности : ДоходОсновнойБазовый
    {
        public override int InitialOrder => 200;

        public override ВидыДоходов ВидДохода => ВидыДоходов.ДоходОтПедагогическойИНаучнойДеятельности;

        public override string КатегорияДохода => "Доход от педагогической и научной деятельности";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
