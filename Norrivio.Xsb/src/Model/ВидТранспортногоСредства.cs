/*
 * Implicit values 0 to 6; default(ВидТранспортногоСредства) is ЛегковойАвтомобиль, and reordering
 * members renumbers them.
 */
namespace Norrivio.Xsb.Model
{
    public enum ВидТранспортногоСредства
    {
        ЛегковойАвтомобиль, 
        ГрузовойАвтомобиль,
        МототранспортноеСредство,
        СельскохозяйственнаяТехника,
        ВодныйТранспорт,
        ВоздушныйТранспорт,
        ИноеТранспортноеСредство,
    }
}
