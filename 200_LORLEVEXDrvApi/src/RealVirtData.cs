namespace LORLEVEX.DrvApi
{
    /// <summary>
    /// Пара реальных и виртуальных данных(виртуальные данные определяются пользоателями драйвера)
    /// Это внутренний класс нельзя использовать за пределами драйвера
    /// </summary>
    /// <typeparam name="TData">Тип данных</typeparam>
    internal class RealVirtData<TData>
    {
        /// <summary>
        /// Реальные данные
        /// </summary>
        public TData Real { get; set; }
        /// <summary>
        /// Шаблонные данные,Шаблонные данные определяются пользователем
        /// </summary>
        public TData Virtual { get; set; }
    }
}
