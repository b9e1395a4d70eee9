internal static class AttemptCounter { 
    private static int count;
    public static int GetCount() {
        return count;
    }
    public static void SetCount(int value) {
        count = value;
    }
}
