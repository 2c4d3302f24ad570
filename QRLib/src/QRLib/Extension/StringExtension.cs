namespace QRLib.Extension {
    public static class StringExtension {
        /// <summary>
        /// Метод сравнения двух строк по-символьно
        /// </summary>
        /// <param name="data1">Первая строка</param>
        /// <param name="data2">Вторая строка</param>
        /// <returns>true - если строки идентичны</returns>
        public static bool IsEqualsByChars(this string data1, string data2) {
            // Two null strings count as equal; a null and a non-null string never do.
            if (data1 == null && data2 == null) return true;

            if (data1 == null && data2 != null) return false;

            if (data1 != null && data2 == null) return false;

            // Differing lengths are rejected before the loop, so the loop never indexes past
            // either string.
            if (data1.Length != data2.Length) return false;

            // Compares UTF-16 code units one by one, with no culture or normalization applied.
            for (int i = 0; i < data1.Length; i++)
                if (data1[i] != data2[i]) return false;

            return true;
        }
    }
}
