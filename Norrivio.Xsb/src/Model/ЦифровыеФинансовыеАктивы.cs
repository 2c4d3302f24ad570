/*
 * Concrete digital financial assets; they take all data and formatting from ЦифровыеАктивы and set
 * only ВидАктива, InitialOrder 300 and their own visitor overload.
 */
namespace Norrivio.Xsb.Model {
    public class ЦифровыеФинансовыеАктивы : ЦифровыеАктивы{
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
        public override string ВидАктива {
            get;
        } = "Цифровые финансовые активы";
        public override int InitialOrder { get; } = 300;
    }
}
