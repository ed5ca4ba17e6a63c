namespace Example { public static class SpaceScene { public static void Build() { } } }
