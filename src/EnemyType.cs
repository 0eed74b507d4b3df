/// <summary>
/// Enumerates ten enemy kinds, from cars and trucks to a chopper.
/// </summary>
public enum EnemyType {
    WeakCar,
    MediumCar,
    StrongCar,
    FuelTruck,
    ArmoredTruck,
    PoliceCar,
    AmbulanceCar,
    Taxi,
    Dualie,
    Chopper
}
